/*
 * Fills a collection with the current job's breakpoint nodes and wires the breakpoint commands to
 * the view. The constructor resolves the job from the Unity container and wraps each breakpoint
 * node in an IBreakpointPM. It then creates the three commands, registers them with the shared
 * ICommands, and sets their active state from the view's selection. Selection changes rerun
 * updateActions, the view's default action runs FindInFlow, and Dispose unregisters the commands.
 */
namespace FendeVel.Unity.Jobs.Views.BreakpointsView
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common;
    using FendeVel.Unity.WorkFlowModel.Objects;
    
    public class BreakpointsPresenter
        : IBreakpointsPresenter
    {
        #region Private Properties

        private IBreakpointsView _view;
        private ICommands _commands;
        private IUnityContainer _container;
        /// <summary>
        /// Command instances created in createActions; Dispose unregisters these same objects, so
        /// replacing them after registration would leave the old ones registered.
        /// </summary>
        private DelegateCommand2 cmdDeleteBreakpoint;
        private DelegateCommand2 cmdDeleteAllBreakpoints;
        private DelegateCommand2 cmdFindInFlow;

        #endregion

        #region Public Properties

        public IWorkFlowJob job;

        public ObservableCollection<IBreakpointPM> BreakpointItems
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        public BreakpointsPresenter(IBreakpointsView view, ICommands commands, IUnityContainer container)
        {
            _container = container;
            _commands = commands;
            _view = view;

            _view.Commands = commands;
            _view.SelectionChanged += new SelectionEventHandler(HandleSelectionChanged);
            _view.DefaultAction += new DefaultActionEventHandler(HandleDefaultAction);

            // When the job resolves to null, the list stays empty. Within this class,
            // BreakpointItems is filled only in this constructor, so breakpoints added later do
            // not appear through this code.
            job = container.Resolve<IWorkFlowJob>();

            BreakpointItems = new ObservableCollection<IBreakpointPM>();

            if (job != null)
            {
                IList<IWorkFlowNode> breakpointNodes = job.GetAllBreakpointNodes();
                IBreakpointPM breakpointModel;

                foreach (IWorkFlowNode node in breakpointNodes)
                {
                    // An IBreakpointPM is resolved from the container for every node and then
                    // given that node.
                    breakpointModel = _container.Resolve<IBreakpointPM>();
                    breakpointModel.Node = node;
                    BreakpointItems.Add(breakpointModel);
                }
            }

            // createActions must run before updateActions, which reads the command fields and
            // would hit null references otherwise.
            _view.Model = this;
            createActions();
            updateActions();
        }
        #endregion

        #region IBreakpointsPresenter Implmentations

        public object View
        {
            get
            {
                return _view;
            }
        }

        public object Header
        {
            get
            {
                return Properties.Resources.BreakpointsPresenterHeader;
            }
        }

        #endregion

        #region Private Methods
        private void createActions()
        {
            cmdDeleteBreakpoint = new DelegateCommand2(DeleteBreakpoint, true);
            _commands.DeleteBreakpoint.RegisterCommand(cmdDeleteBreakpoint);
            cmdDeleteAllBreakpoints = new DelegateCommand2(DeleteAllBreakpoints, true);
            _commands.DeleteAllBreakpoints.RegisterCommand(cmdDeleteAllBreakpoints);
            cmdFindInFlow = new DelegateCommand2(FindInFlow, true);
            _commands.FindInFlow.RegisterCommand(cmdFindInFlow);
        }

        // Update Enabled State &c. 
        // 
        public void updateActions()
        {
            // This manually triggers an update of the command status as some
            // of the commands handled in this presenter are not automatically updated in the framework, unlike
            // all the other command types (such as the ManagedDelegateCommands). 

            IList selectedItems = _view.SelectedItems;
            // Delete and Find in Flow need exactly one selected item, so zero or two selections
            // disable them. Delete All stays active even when the list is empty.
            bool singleSelect = (selectedItems.Count == 1);

            cmdDeleteBreakpoint.IsActive = singleSelect;
            cmdDeleteAllBreakpoints.IsActive = true;
            cmdFindInFlow.IsActive = singleSelect;
        }

        #endregion

        #region Event Handlers

        private void HandleSelectionChanged(object src, SelectionEventArgs e)
        {
            updateActions();
        }

        private void HandleDefaultAction(object src, DefaultActionEventArgs e)
        {
            FindInFlow();
        }


        private void DeleteBreakpoint()
        {
        }

        private void DeleteAllBreakpoints()
        {
        }

        private void FindInFlow()
        {
        }

        /// <summary>
        /// Must be called when the presenter is discarded; otherwise the three commands stay
        /// registered with ICommands.
        /// </summary>
        public void Dispose()
        {
            _commands.DeleteBreakpoint.UnregisterCommand(cmdDeleteBreakpoint);
            _commands.DeleteAllBreakpoints.UnregisterCommand(cmdDeleteAllBreakpoints);
            _commands.FindInFlow.UnregisterCommand(cmdFindInFlow);
        }

        #endregion
    }
}
