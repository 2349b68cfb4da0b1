/*
 * The inputs grid of a node: one parameter model per input parameter, shown in the IInputsView.
 * An edited default value is set on the selected row's parameter through the undo manager; a
 * double-click on a table's source binding opens the source binding table wizard, and one on a
 * run-time value shows that value. The undo manager is the one set here, else the job's.
 */
using System;
using System.Linq;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView
{
    public class InputsPresenter : IInputsPresenter
    {
        private readonly IInputsView view;
        private readonly IInputsViewMouseEvents mouse;
        private readonly IUnityContainer container;
        private INodeActionEventArgs args;
        private bool isEditable;

        public InputsPresenter(IInputsView view, IUnityContainer container)
        {
            this.view = view;
            this.container = container;
            view.DefaultValueEditEnding += HandleDefaultValueEditEnding;
            // Only the WPF view has the mouse events; they are hooked in methods of their own.
            mouse = view as IInputsViewMouseEvents;
            if (mouse != null) HookMouseEvents(true);
        }

        public object View { get { return view; } }

        public IUndoManager UndoManager { get; set; }

        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                isEditable = value;
                view.IsEditable = value;
            }
        }

        private IUndoManager Undo { get { return UndoManager ?? args.JobService.UndoManager; } }

        /// <summary>The one selected row, the one being edited or double-clicked.</summary>
        private INodeParameterPM SelectedParameter
        {
            get { return view.SelectedItems != null && view.SelectedItems.Count == 1 ? view.SelectedItems[0] as INodeParameterPM : null; }
        }

        public void SetupPresenter(INodeActionEventArgs args)
        {
            this.args = args;
            // The node is also the model of the serial-processing, default-target and order rows.
            view.Model = args.Node;
            view.Node = args.Node;
            view.Parameters = args.Node.InputParameters.Select(CreateParameterPM).ToList();
            IsEditable = args.IsEditable;
        }

        private INodeParameterPM CreateParameterPM(INodeParameter parameter)
        {
            var byParameter = new ParameterOverride("parameter", parameter);
            if (parameter is ITableNodeParameter) return container.Resolve<ITableNodeParameterPM>(byParameter);
            return container.Resolve<INodeParameterPM>(byParameter);
        }

        private void HandleDefaultValueEditEnding(object sender, DefaultValueEventArgs e)
        {
            INodeParameterPM row = SelectedParameter;
            IStringNodeParameter parameter = row == null ? null : row.Parameter as IStringNodeParameter;
            if (!IsEditable || parameter == null || parameter.DefaultValue == e.Value) return;

            // The fork loop's undo record sets any text parameter's value, both ways.
            var edit = new ForkLoopPropertiesPresenter.ForkLoopIterationsChangedUndoable(parameter, parameter.DefaultValue, e.Value);
            edit.Redo();
            Undo.AddUndoable(edit);
        }

        private void HandleSourceBindingDoubleClick(object sender, EventArgs e)
        {
            ITableNodeParameterPM input = SelectedParameter as ITableNodeParameterPM;
            if (!IsEditable || input == null) return;

            ISourceBindingTableWizardPresenter wizard = container.Resolve<ISourceBindingTableWizardPresenter>();
            wizard.JobService = args.JobService;
            wizard.UndoManager = Undo;
            wizard.InputParameter = input;
            wizard.Show();
        }

        private void HandleRunTimeValueDoubleClick(object sender, EventArgs e)
        {
            INodeParameterPM row = SelectedParameter;
            if (row != null) row.DisplayRunTimeValue();
        }

        private void HookMouseEvents(bool hook)
        {
            if (hook)
            {
                mouse.SourceBindingDoubleClick += HandleSourceBindingDoubleClick;
                mouse.RunTimeValueDoubleClick += HandleRunTimeValueDoubleClick;
            }
            else
            {
                mouse.SourceBindingDoubleClick -= HandleSourceBindingDoubleClick;
                mouse.RunTimeValueDoubleClick -= HandleRunTimeValueDoubleClick;
            }
        }

        public void Dispose()
        {
            view.DefaultValueEditEnding -= HandleDefaultValueEditEnding;
            if (mouse != null) HookMouseEvents(false);
            view.Dispose();
        }
    }
}
