/*
 * The source binding table wizard: the source binding page, then the column mappings page. Next
 * (or a double-clicked source) leaves the first page when it allows and enters the second; Back
 * returns when the second allows; Finish (OK) binds the input table to the chosen source with the
 * mappings, as one step of the undo manager.
 */
using System.Collections.Generic;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    public class SourceBindingTableWizardPresenter : AbstractDialogPresenter, ISourceBindingTableWizardPresenter
    {
        private readonly ISourceBindingPagePresenter sourcePage;
        private readonly IColumnMappingsPagePresenter mappingsPage;
        private ITableNodeParameterPM inputParameter;
        private bool onMappingsPage;

        /// <summary>
        /// Links both pages back to this wizard and opens on the source binding page.
        /// </summary>
        public SourceBindingTableWizardPresenter(ISourceBindingPagePresenter sourcePage,
            IColumnMappingsPagePresenter mappingsPage, IUnityContainer container) : base(container)
        {
            this.sourcePage = sourcePage;
            this.mappingsPage = mappingsPage;
            sourcePage.Wizard = this;
            mappingsPage.Wizard = this;
            sourcePage.DefaultAction += HandleDefaultAction;
            ShowPage(false);
        }

        /// <summary>
        /// Kept only by the source page; this wizard stores no job service of its own.
        /// </summary>
        public IJobService JobService
        {
            get { return sourcePage.JobService; }
            set { sourcePage.JobService = value; }
        }

        public ITableNodeParameterPM InputParameter
        {
            get { return inputParameter; }
            set
            {
                // The source page gets the parameter model and the mappings page gets its
                // underlying table parameter, which is null if that is not a table parameter.
                inputParameter = value;
                sourcePage.InputParameter = value;
                mappingsPage.InputParameter = value.Parameter as ITableNodeParameter;
            }
        }

        public IUndoManager UndoManager { get; set; }
        public INodeParameterPM SourceParameter { get { return sourcePage.SourceParameter; } }
        public ITableJobVariable SourceVariable { get { return sourcePage.SourceVariable; } }
        public IDictionary<string, string> Mappings { get; set; }

        /// <summary>
        /// Does nothing while the mappings page is showing or when the source page refuses to be
        /// left.
        /// </summary>
        public void Next()
        {
            if (onMappingsPage || !sourcePage.OnNextFrom()) return;
            // The page is shown before OnNextTo, so the mappings page is already the content when
            // it is entered.
            ShowPage(true);
            mappingsPage.OnNextTo();
        }

        public void Back()
        {
            if (onMappingsPage && mappingsPage.OnBackFrom()) ShowPage(false);
        }

        protected override void ExecuteOK()
        {
            // Finish does nothing unless the mappings page is showing and accepts finishing, so OK
            // on the first page leaves the dialog open.
            if (!onMappingsPage || !mappingsPage.OnFinish()) return;

            var input = (ITableNodeParameter)InputParameter.Parameter;
            // A source that is missing or is not a table parameter is passed to the binding as
            // null.
            var source = SourceParameter == null ? null : SourceParameter.Parameter as ITableNodeParameter;
            // Created before Redo, because its constructor records the input's current binding as
            // the state that Undo restores.
            var binding = new SourceBindingUndoable(input, source, SourceVariable, Mappings);
            // Applied first and then recorded, so the one undo step both undoes and redoes the
            // whole binding.
            binding.Redo();
            UndoManager.AddUndoable(binding);
            Close(true);
        }

        private void ShowPage(bool mappings)
        {
            onMappingsPage = mappings;
            Content = mappings ? mappingsPage.View : sourcePage.View;
        }

        /// <summary>
        /// A default action on the source page acts like pressing Next, with the same checks.
        /// </summary>
        private void HandleDefaultAction(object src, DefaultActionEventArgs e)
        {
            Next();
        }

        protected override void Dispose()
        {
            // Both pages are owned here and are disposed together with the wizard.
            sourcePage.DefaultAction -= HandleDefaultAction;
            sourcePage.Dispose();
            mappingsPage.Dispose();
        }

        /// <summary>
        /// Switches the input's source binding between its state at creation and the chosen
        /// parameter, variable and mappings.
        /// </summary>
        private class SourceBindingUndoable : AbstractUndoable
        {
            private readonly ITableNodeParameter input, oldParameter, newParameter;
            private readonly ITableJobVariable oldVariable, newVariable;
            private readonly IDictionary<string, string> oldMappings, newMappings;

            public SourceBindingUndoable(ITableNodeParameter input, ITableNodeParameter parameter,
                ITableJobVariable variable, IDictionary<string, string> mappings)
            {
                this.input = input;
                oldParameter = input.SourceParameter;
                oldVariable = input.SourceVariable;
                oldMappings = input.ColumnMappings;
                newParameter = parameter;
                newVariable = variable;
                // Copied, so later changes to the wizard's dictionary do not change what Redo
                // sets.
                newMappings = new Dictionary<string, string>(mappings);
            }

            public override void Undo() { input.SetSourceBinding(oldParameter, oldVariable, oldMappings); }

            public override void Redo() { input.SetSourceBinding(newParameter, newVariable, newMappings); }
        }
    }
}
