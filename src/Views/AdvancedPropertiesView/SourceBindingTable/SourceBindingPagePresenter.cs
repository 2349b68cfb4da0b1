/*
 * Wraps a source binding presenter as a wizard page for choosing a table source. Most members
 * delegate straight to the wrapped presenter. Its DefaultAction and SelectionChanged events are
 * raised again from this page, so wizard code subscribes here. OnNextFrom decides whether the
 * wizard may leave the page, and Dispose detaches these relays before disposing the wrapped
 * presenter.
 */
using System.Windows;
using FendeVel.Unity.Common;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.WorkFlowModel.Objects;
using FendeVel.Framework.Views.AbstractWizard;
using FendeVel.Framework.Views.Help;


namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    class SourceBindingPagePresenter : AbstractWizardPagePresenter, ISourceBindingPagePresenter
    {
        //locals
        private ISourceBindingPresenter _presenter;
        private IMessageBoxService _msgSvc;
        private IUnityContainer _container;

        //events
		public event DefaultActionEventHandler DefaultAction;
		public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public SourceBindingPagePresenter(ISourceBindingPresenter presenter, IMessageBoxService msgSvc, IUnityContainer container)
        {
            _presenter = presenter;
            _msgSvc = msgSvc;
            _container = container;
            _presenter.DefaultAction +=new DefaultActionEventHandler(HandleDefaultAction);
            _presenter.SelectionChanged += new SelectionEventHandler(HandleSelectionChanged);
            // The page shows the wrapped presenter's view rather than one of its own.
            View = _presenter.View;
        }

        /// <summary>
		/// Gets the total count of nodes
		/// </summary>
		public int NodeCount 
		{
			get{return _presenter.NodeCount;}
		}

		/// <summary>
		/// Gets or sets the <see cref="IJobService"/>
		/// </summary>
		public IJobService JobService 
		{
			get{return _presenter.JobService;}
			set{_presenter.JobService = value;}
		}

		/// <summary>
		/// Gets the presenter that represents the input parameter.
		/// </summary>
		public ITableNodeParameterPM InputParameter 
		{
			get{return _presenter.InputParameter as ITableNodeParameterPM;}
			set{_presenter.InputParameter = value;}
		}
		
		/// <summary>
		/// Gets the presenter that represents the source parameter.
		/// </summary>
		public ITableNodeParameterPM SourceParameter 
		{
			// The as cast returns null when the wrapped presenter holds nothing or holds a value
			// of another kind. The same applies to SourceVariable, and OnNextFrom treats both
			// cases as no selection.
			get{return _presenter.SourceParameter as ITableNodeParameterPM;}
		}

		/// <summary>
		/// Gets the variable that represents the source <see cref="IVariable"/>
		/// </summary>
		public ITableJobVariable SourceVariable 
		{
			get{return _presenter.SourceVariable as ITableJobVariable;}
		}

        /// <summary>
        /// Gets and sets the wizard.
        /// </summary>
        public ISourceBindingTableWizardPresenter Wizard
        {
            get;
            set;
        }

        /// <summary>
        /// Validates the path was specified when next is pressed.
        /// </summary>
        /// <returns><b>False</b> If no path gets specified.</returns>
        public virtual bool OnNextFrom()
        {
            //warning if no nodes were selected
            if (SourceParameter == null && SourceVariable == null)
            {
                // The page refuses to advance only when neither a source parameter nor a source
                // variable is present, returning false after this error box.
                _msgSvc.Show
                    (
                    Resources.SourceBindingDialogNoParameterText,
                    Resources.SourceBindingDialogNoParameterTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand
                    );
                return false;
            }
            //short-circuit linking the nodes since the nodes used to be linked from here
            //The nodes are (and should be) already linked at this point.
            IWorkFlowNode sink = InputParameter.Owner as IWorkFlowNode;
            string validationMsg = null;
            // The mapping check runs only for a parameter source whose input is owned by a
            // workflow node. A source given only as a variable skips it.
            if(sink != null && SourceParameter != null &&
                !sink.IsMappingSourceValid(SourceParameter.Owner as IWorkFlowNode, out validationMsg))
            {
                _msgSvc.Show(
                    validationMsg,
                    Resources.SourceBindingDialogInvalidSourceParameter, 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning
                    );
            }

            // A failed mapping check only shows a warning, so every path past the first check
            // returns true and lets the wizard move on.
            return true;
        }

        /// <summary>
        /// For handling help.
        /// </summary>
        public override void OnHelp()
        {
            // The help presenter is resolved from the container on each call. Book and File are
            // set before Show so the help opens on this page's topic.
            IHelpPresenter helpPresenter = _container.Resolve<IHelpPresenter>();
            helpPresenter.Book = HelpBooks.Unity;
            helpPresenter.File = "dfU_CFSourceBind_Table.html";
            helpPresenter.Show();
        }

        //转发
        void HandleDefaultAction(object src, DefaultActionEventArgs e)
        {
            // Raising is skipped when no handler is subscribed. The original sender is passed
            // through, so handlers see the wrapped presenter's source rather than this page.
            if (DefaultAction != null)
            {
                DefaultAction(src, e);
            }
        }

        //转发
        void HandleSelectionChanged(object src, SelectionEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(src, e);
            }
        }

        /// <summary>
		/// 清理。释放内存资源。
		/// </summary>
        public override void Dispose()
        {
            // A new delegate over the same method and target compares equal to the one added in
            // the constructor, so this removal detaches it. Without the removal, the wrapped
            // presenter's event lists would keep this page reachable.
            _presenter.DefaultAction -= new DefaultActionEventHandler(HandleDefaultAction);
            _presenter.SelectionChanged -= new SelectionEventHandler(HandleSelectionChanged);
            _presenter.Dispose();

            base.Dispose();
        }

    }
}
