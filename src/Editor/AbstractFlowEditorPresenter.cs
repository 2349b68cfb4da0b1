/*
 * Base of the job editors: it holds the job entity, its flow (through the job service), the
 * diagram, the node tabs that subclasses add, and the run commands. SaveAs writes the job to a
 * repository entity through the subclass's Save; SetActive turns the run commands on or off.
 */
using System.Collections.Generic;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.ViewStack;
using FendeVel.Unity.Jobs.Views.EditorStatusView;
using FendeVel.Unity.PFDDiagram;
using FendeVel.Unity.WorkFlowModel.Objects;
using FendeVel.Unity.WorkFlowModel.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Editor
{
    /// <summary>
    /// Subclasses supply the node tabs, the save and the help; this class only wires the shared
    /// services and the run commands around them.
    /// </summary>
    public abstract class AbstractFlowEditorPresenter
    {
        /// <summary>
        /// Filled only through AddNodePresenter and exposed through NodePresenters as a read-only
        /// wrapper.
        /// </summary>
        private readonly List<object> nodePresenters = new List<object>();

        protected AbstractFlowEditorPresenter(IEntity job, IJobEditorView viewJobEditor, IViewStackPresenter viewStack,
            IUndoManager mgrUndo, IFoldersService svcFolders, IIconService svcIcon, IMessageBoxService svcMessageBox,
            ICommands commands, IUnityContainer container, IWorkFlowService svcWorkFlow, IUnitDefinitionService unitDefService,
            IJobIconService jobIconService, IRunService runService, IEditorStatusView statusView)
        {
            // Every property is assigned before CreateNodeTabs runs at the end. That abstract call
            // runs the subclass override before the subclass constructor body, so the override may
            // use these properties but not fields the subclass sets in its own constructor.
            Entity = job;
            ViewWorkFlow = viewJobEditor;
            ViewStack = viewStack;
            UndoManager = mgrUndo;
            FolderService = svcFolders;
            Container = container;
            RunService = runService;
            StatusView = statusView;
            // Only the event aggregator and the job service come from the container; the other
            // services are taken from the parameters.
            Aggregator = container.Resolve<IEventAggregator>();
            JobService = container.Resolve<IJobService>();
            // Each run command starts with an action that does nothing; in this class only their
            // IsActive flags change, through OnActivationChanged.
            PauseCommand = new DelegateCommand2(() => { }, false);
            RunProcessJobCommand = new DelegateCommand2(() => { }, false);
            RunContinueCommand = new DelegateCommand2(() => { }, false);
            // The view gets this presenter as its Model before the node tabs are created, so tabs
            // are added to a view that is already bound.
            viewJobEditor.Model = this;
            CreateNodeTabs(container);
        }

        public IEntity Entity { get; private set; }
        public IJobEditorView ViewWorkFlow { get; private set; }
        public IViewStackPresenter ViewStack { get; private set; }
        public IUndoManager UndoManager { get; private set; }
        public IEditorStatusView StatusView { get; private set; }
        public IRunService RunService { get; private set; }
        /// <summary>
        /// AsReadOnly wraps the live list, so callers see presenters added later but cannot add or
        /// remove any themselves.
        /// </summary>
        public IList<object> NodePresenters { get { return nodePresenters.AsReadOnly(); } }
        protected IFoldersService FolderService { get; private set; }
        protected IUnityContainer Container { get; private set; }
        protected IEventAggregator Aggregator { get; private set; }
        protected IJobService JobService { get; private set; }
        /// <summary>
        /// Read through JobService on every access rather than cached, so it follows whatever
        /// container the job service holds at the time.
        /// </summary>
        protected IFlowContainer FlowContainer { get { return JobService.WorkFlowContainer; } }
        public DelegateCommand2 PauseCommand { get; private set; }
        public DelegateCommand2 RunProcessJobCommand { get; private set; }
        public DelegateCommand2 RunContinueCommand { get; private set; }

        protected abstract void CreateNodeTabs(IUnityContainer container);

        /// <summary>
        /// Writes the job into the given entity and reports success; SaveAs is the public route to
        /// it.
        /// </summary>
        protected abstract bool Save(IEntity entity);

        protected abstract void ExecuteHelp();

        protected void AddNodePresenter(object presenter)
        {
            nodePresenters.Add(presenter);
        }

        protected void NormalizeDiagram(IDiagramView view, bool removeShortcuts)
        {
            view.NormalizeDiagram(removeShortcuts);
        }

        public bool SaveAs(IEntity entity)
        {
            return Save(entity);
        }

        public void ShowHelp()
        {
            ExecuteHelp();
        }

        /// <summary>
        /// Passes the editor view as the sender, so overrides of OnActivationChanged see the same
        /// arguments on every activation change.
        /// </summary>
        public void SetActive(bool isActive)
        {
            OnActivationChanged(ViewWorkFlow, new ActivationChangedEventArgs(isActive));
        }

        /// <summary>
        /// Overrides should call this base method, or the three run commands stop following
        /// activation.
        /// </summary>
        protected virtual void OnActivationChanged(object view, ActivationChangedEventArgs args)
        {
            // All three commands share the one flag: when the editor is inactive none of them is
            // active.
            PauseCommand.IsActive = args.IsActive;
            RunProcessJobCommand.IsActive = args.IsActive;
            RunContinueCommand.IsActive = args.IsActive;
        }
    }
}
