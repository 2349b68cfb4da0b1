/*
 * Drives a side panel that shows the run status of one repository job and the run histories saved
 * for it in the configured status folder. Status comes from one of two places: the live run
 * service the status manager holds for the job's path, or, when a history is selected, a run
 * service loaded from that state file on a background worker. Manager events and background work
 * may finish off the UI thread, so view updates are sent to the WPF dispatcher. StateFiles,
 * DeleteSelectedCommands and DeleteFromCommands are built together and must stay index-aligned,
 * because range deletion removes entries by position from all three. Dispose detaches from the
 * manager and settings and disposes only the run services this presenter created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;

using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.WorkFlowModel.Run;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using FendeVel.Unity.Common.Commands;
using System.Windows.Controls.Primitives;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity.Utility;
using FendeVel.Unity.WorkFlowModel.Services;
using System.Collections;
using FendeVel.Unity.Common.Miscellaneous;
using System.Linq;
using FendeVel.Unity.DotNetWorkFlowEngine;
using System.IO;
using FendeVel.Unity.EngineWrapper;
using FendeVel.Unity.Common.Events;
using FendeVel.Framework.Utilities;
using FendeVel.Unity.Common.Views.JobLogView;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Unity.Jobs.Views.DetailsStatusPortlet
{
    /// <summary>
    /// Each instance starts with the job entity passed to the constructor; RepositoryEntity can
    /// later be reassigned through its public setter, which reloads status and histories.
    /// </summary>
    public class DetailsStatusPortletPresenter : IDetailsStatusPortletPresenter
    {
        private IRunStatusManagerService statusManager;
        /// <summary>
        /// Swapping the manager moves the ManagerChangedEvent subscription to the new instance, and
        /// assigning null, as Dispose does, only unsubscribes. Assigning the same instance is
        /// ignored, so the handler is never attached twice.
        /// </summary>
        private IRunStatusManagerService ManagerService
        {
            set
            {
                if (statusManager == value)
                {
                    return;
                }
                if (statusManager != null)
                {
                    statusManager.ManagerChangedEvent -= StatusManagerHandler;
                }
                statusManager = value;
                if (statusManager != null)
                {
                    statusManager.ManagerChangedEvent += StatusManagerHandler;
                }
            }

            get { return statusManager; }
        }

        /// <summary>
        /// Indeterminate loading indicator hosted in the view; shown while a history loads in the
        /// background and hidden when the matching load completes.
        /// </summary>
        private IProgressIndicatorPresenter _progress;

        #region commands

        public VisualCommand cmdViewLog { get; private set; }
        public VisualCommand cmdViewJob { get; private set; }
        public VisualCommand cmdDeleteAll { get; private set; }
        /// <summary>
        /// One delete command per history, labelled with its text and kept in the same order as
        /// StateFiles; rebuilt by UpdateStateFileList.
        /// </summary>
        public ObservableCollection<VisualCommand> DeleteSelectedCommands { get; private set; }
        /// <summary>
        /// Per-history commands that delete that history and every one listed after it; same order
        /// as StateFiles.
        /// </summary>
        public ObservableCollection<VisualCommand> DeleteFromCommands { get; private set; }

        #endregion //commands
        #region services
        private IIconService IconService { get; set; }
        private IFoldersService FoldersService { get; set; }
        private IEngineService EngineService { get; set; }
        private IMessageBoxService MessageService { get; set; }
        private IEventAggregator Aggregator { get; set; }
        private IUnityContainer Container { get; set; }
        #endregion //services

        public DetailsStatusPortletPresenter(IDetailsStatusPortletView view,
                                            IProgressIndicatorPresenter progress,
                                            IEntity entity,
                                            IRunStatusManagerService managerService,
                                            IUnityContainer container,
                                            IIconService iconSvc,
                                            IEngineService engineSvc,
                                            IFoldersService foldersSvc,
                                            IMessageBoxService messageSvc,
                                            IEventAggregator aggregator)
        {
            _disposed = false;

            IconService = iconSvc;
            FoldersService = foldersSvc;
            EngineService = engineSvc;
            Container = container;
            // Set before RepositoryEntity, because the entity setter queries the manager.
            ManagerService = managerService;
            MessageService = messageSvc;
            Aggregator = aggregator;

            // Commands must exist before the entity is assigned, since that assignment runs
            // UpdateView, which sets their IsEnabled.
            createCommands();

            DetailsView = view;
            // StateFiles must exist before RepositoryEntity is assigned, because its setter
            // rebuilds this list.
            StateFiles = new ObservableCollection<Pair<string, string>>();

            // A null or non-repository entity leaves the backing field null, so the setter returns
            // early and no status or history is loaded.
            RepositoryEntity = entity as IRepositoryEntity;

            _progress = progress;
            _progress.IsIndeterminate = true;
            _progress.Title = "Loading";
            _progress.CancelButtonVisibility = System.Windows.Visibility.Collapsed;
            _progress.Visibility = System.Windows.Visibility.Collapsed;
            DetailsView.ProgressIndicator = _progress.View;

            Properties.Settings.Default.PropertyChanged += SettingsChanged;
            FendeVel.Unity.Common.Properties.Settings.Default.PropertyChanged += SettingsChanged;
            // Selection is wired only after the entity setter has picked the first history, so
            // construction itself starts no background load.
            DetailsView.SelectionChanged += HandleSelectionChanged;
            DetailsView.SelectFolderClicked += HandleSelectFolderClicked;

            // Created last; they are first used by selection handling, CreateRunService and
            // Dispose, none of which can run during the steps above.
            _lstRunServices = new List<IRunService>();
            _lstWorkers = new List<BackgroundWorker>();
        }

        void HandleSelectFolderClicked(object sender, EventArgs e)
        {
            // Resolves a fresh dialog presenter from the container on each click.
            var dlg = Container.Resolve<Views.SelectRunStatusFolderDialog.ISelectRunStatusFolderDialogPresenter>();
            dlg.Show();
        }

        /// <summary>
        /// Both settings objects feed this one handler, so it switches on the property name alone.
        /// For RunStatusFolder, the history list is rebuilt only when the new value differs from
        /// _currentStatusFolderPath, the folder the list was last built from.
        /// </summary>
        void SettingsChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "DisableJobLog":
                    // IsEnabled and Header are re-raised so bindings read them again.
                    OnPropertyChanged("IsEnabled");
                    OnPropertyChanged("Header");
                    break;
                case "RunStatusFolder":
                    if(!string.Equals(_currentStatusFolderPath, FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder))
                    {
                        OnPropertyChanged("IsRunStatusFolderChosen");
                        UpdateStateFileList();
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the three fixed commands; the per-history delete lists start empty and are filled
        /// by UpdateStateFileList.
        /// </summary>
        private void createCommands()
        {
            cmdViewLog = new VisualCommand(ShowLogView, Properties.Resources.DetailsStatusPortletPresenterViewLogButtonText,
                                                        IconService.GetActionIcon("Log16.png"), 
                                                        Properties.Resources.DetailsStatusPortletPresenterViewLogButtonTooltip);

            cmdViewJob = new VisualCommand(ShowJobView, Properties.Resources.DetailsStatusPortletPresenterViewJobButtonText,
                                                        IconService.GetActionIcon("RunStatusView16.png"),
                                                        Properties.Resources.DetailsStatusPortletPresenterViewJobButtonTooltip);

            cmdDeleteAll = new VisualCommand(DeleteAllHistory, Properties.Resources.DetailsStatusPortletCommandDeleteAllText);

            DeleteSelectedCommands = new ObservableCollection<VisualCommand>();
            DeleteFromCommands = new ObservableCollection<VisualCommand>();
        }

        /// <summary>
        /// Prefers the service CurrentService finds; if there is none and a history is selected, it
        /// loads one from that state file. The dialog gets null when neither exists or the
        /// presenter is disposed.
        /// </summary>
        private void ShowLogView()
        {
            IRunService runSvc = CurrentService;
            if (runSvc == null && StateFileEntity != null)
            {
                runSvc = CreateRunService(StateFileEntity);
            }

            var logDlg = Container.Resolve<ILogDialogPresenter>();
            logDlg.RunService = runSvc;
            logDlg.Show();
        }

        /// <summary>
        /// Resolves the selected history's First value, used as its file path, to an entity and
        /// publishes it through OpenEntityEvent. Nothing happens when no history is selected.
        /// </summary>
        private void ShowJobView()
        {
            if (DetailsView.SelectedItem != null)
            {
                var path = DetailsView.SelectedItem.First;
                var entity = this.FoldersService.GetEntityByFilePath(path);
                OpenEntityEvent evt = Aggregator.GetEvent<OpenEntityEvent>();
                if (evt != null)
                {
                    evt.Publish(entity);
                }
            }
        }

        /// <summary>
        /// Deletes one history after a Yes/No confirmation. Returns false when the user declines or
        /// the engine reports failure; on failure the engine's message is shown.
        /// </summary>
        private bool DeleteSelectedHistory(Pair<string, string> file)
        {
            bool success = false;

            MessageBoxResult result = MessageService.Show(string.Format(Properties.Resources.DetailsStatusPortletConfirmDeleteOne, file.Second.ToString()),
                Properties.Resources.DetailsStatusPortletConfirmDeleteTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
            {
                return success;
            }

            //dispose of the state if it's currently loaded in the manager
            //otherwise deleting it will cause an exception
            var state = ManagerService.FindRunServiceStateEntity(FoldersService.GetEntityByFilePath(file.First.ToString()));
            if (state != null)
            {
                state.Dispose();
            }

            string msg = string.Empty;
            using (WaitCursor cursor = new WaitCursor())
            {
                // The job's METADATA_ID attribute is passed to the engine together with the state
                // file path.
                string fileID = RepositoryEntity.GetAttributeValue("METADATA_ID") as string;
                success = EngineService.WorkFlowEngine.DeleteJobState(fileID, file.First.ToString(), out msg);
            }
            if (success == true)
            {
                // On success the entry and its two commands are removed. The commands are matched
                // by label, so the first command whose text equals Second is removed, and First
                // throws if none matches.
                StateFiles.Remove(file);
                DeleteSelectedCommands.Remove(DeleteSelectedCommands.First(c => string.Equals(c.Text, file.Second)));
                DeleteFromCommands.Remove(DeleteFromCommands.First(c => string.Equals(c.Text, file.Second)));
            }
            else
            {
                MessageService.Show(string.Format(Properties.Resources.DetailsStatusPortletErrorDeletingSelected, file.Second.ToString(), msg, System.Environment.NewLine),
                    Properties.Resources.DetailsStatusPortletErrorDeleteTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            return success;
        }

        private void DeleteHistoriesFrom(Pair<string, string> file)
        {
            DeleteHistoriesFrom(file, true);
        }

        /// <summary>
        /// Deletes the given history and every entry after it in StateFiles. Worked example: with
        /// [A, B, C, D] and B, the index starts at 1, and B, C and D are each removed at index 1 in
        /// turn until the count, now 1, equals the index.
        /// </summary>
        private void DeleteHistoriesFrom(Pair<string, string> file, bool prompt)
        {
            // An entry that is no longer listed makes this a no-op.
            int index = StateFiles.IndexOf(file);
            if (index < 0)
            {
                return;
            }

            if (prompt)
            {
                MessageBoxResult result = MessageService.Show(string.Format(Properties.Resources.DetailsStatusPortletConfirmDeleteMany, file.Second.ToString()),
                    Properties.Resources.DetailsStatusPortletConfirmDeleteTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            using (WaitCursor cursor = new WaitCursor())
            {
                string metaID = RepositoryEntity.GetAttributeValue("METADATA_ID") as string;
                // The loop ends when the index reaches the end of the list. A successful delete
                // shrinks the list instead of advancing the index.
                while (index < StateFiles.Count)
                {
                    //dispose of the state if it's currently loaded in the manager
                    //otherwise deleting it will cause an exception
                    var state = ManagerService.FindRunServiceStateEntity(FoldersService.GetEntityByFilePath(StateFiles[index].First.ToString()));
                    if (state != null)
                    {
                        state.Dispose();
                    }
                    string msg;
                    bool success = EngineService.WorkFlowEngine.DeleteJobState(metaID, StateFiles[index].First.ToString(), out msg);
                    if (success == true)
                    {
                        // Removing by position from all three collections relies on their shared
                        // order. The next entry shifts into this index, so the index is not
                        // incremented.
                        StateFiles.RemoveAt(index);
                        DeleteSelectedCommands.RemoveAt(index);
                        DeleteFromCommands.RemoveAt(index);
                        continue; //don't increment
                    }
                    else
                    {
                        // On failure the user chooses: No stops the whole run, and Yes skips this
                        // entry and carries on. For example, deleting from B in [A, B, C, D] with
                        // C failing and Yes chosen deletes D and leaves [A, C].
                        MessageBoxResult result = MessageService.Show(string.Format(Properties.Resources.DetailsStatusPortletErrorDeletingMany, file.Second.ToString(), msg, System.Environment.NewLine),
                            Properties.Resources.DetailsStatusPortletErrorDeleteTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                        if (result != MessageBoxResult.Yes)
                        {
                            break;
                        }
                    }
                    index++;
                }
            }

        }

        /// <summary>
        /// Asks one confirmation naming the job, then deletes every history. Starting the range
        /// delete at index 0 covers the whole list, and prompt false avoids a second question;
        /// per-file failure prompts still appear.
        /// </summary>
        private void DeleteAllHistory()
        {
            if (StateFiles.Count <= 0)
            {
                return;
            }

            MessageBoxResult result = MessageService.Show(string.Format(Properties.Resources.DetailsStatusPortletConfirmDeleteAll, RepositoryEntity.Name),
                Properties.Resources.DetailsStatusPortletConfirmDeleteTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            DeleteHistoriesFrom(StateFiles[0], false);
        }

        #region methods

        /// <summary>
        /// With no history selected, this is the manager's live service for the job path. With one
        /// selected, it is whatever the manager holds for that state file entity, which may be
        /// null.
        /// </summary>
        IRunService CurrentService
        {
            get
            {
                if (StateFileEntity == null)
                {
                    return ManagerService.FindService(RepositoryEntity.Path.ToString());
                }
                else
                {
                    return ManagerService.FindRunServiceStateEntity(StateFileEntity);
                }
            }
        }

        /// <summary>
        /// Events for another job's path are dropped, but an event with no run service is not
        /// filtered. _bJobRunning records start and stop transitions so each is acted on once.
        /// </summary>
        void StatusManagerHandler(IRunStatusManagerService sender, RunStatusManagerEventArgs e)
        {
            var runService = e.RunService;
            if (runService != null && runService.Path != RepositoryEntity.Path.ToString()) //not the event we're looking for
            {
                return;
            }

            if (e.PropertyChanged == RunStatusChanges.RUN_SERVICE_REMOVED) //if removed, clear the view
            {
                UpdateViewOnMainThread(null);
            }
            else if (e.PropertyChanged == RunStatusChanges.RUN_SERVICE_CHANGED)
            {
                // Start transition: the flag is set before the selection is cleared. If that
                // clearing raises SelectionChanged, HandleSelectionChanged returns early instead
                // of loading a history over the live run.
                if (_bJobRunning == false && e.RunService.State == RunState.Running) //just started, behave normally except disable controls
                {
                    _bJobRunning = true;
                    #region hack
                    // The selection and view are changed only on the dispatcher thread, so an
                    // off-thread call is queued there.
                    if (Application.Current.Dispatcher != null
                        && !Application.Current.Dispatcher.CheckAccess())
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            this.DetailsView.SelectedItem = null; //don't reload a state
                            UpdateView(runService);
                        }));
                    }
                    else
                    {
                        this.DetailsView.SelectedItem = null; //don't reload a state
                        UpdateView(runService);
                    }
                    #endregion
                }
                else if (_bJobRunning == true && e.RunService.State != RunState.Running) //just stopped, update view and renable controls
                {
                    //a little hack - update list or else some states won't appear
                    //(upgr-615)
                    #region hack
                    if (Application.Current.Dispatcher != null
                        && !Application.Current.Dispatcher.CheckAccess())
                    {
                        // Stop transition: the history list is rebuilt on the dispatcher thread so
                        // it reflects the state files present once the run has ended.
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                        {
                            UpdateStateFileList();
                        }));
                    }
                    else
                    {
                        UpdateStateFileList();
                    }
                    #endregion

                    _bJobRunning = false;
                }
                // Every RUN_SERVICE_CHANGED event ends with a view refresh from its service,
                // whether or not it was a transition.
                UpdateViewOnMainThread(runService);
            }
            else
            {
                //i think we handled all cases, but update anyway if we didn't
                UpdateViewOnMainThread(runService);
            }
        }

        /// <summary>
        /// Calls UpdateView directly on the UI thread. From any other thread it queues the call
        /// with BeginInvoke and returns before the update happens.
        /// </summary>
        void UpdateViewOnMainThread(IRunService runService)
        {
            if (System.Windows.Application.Current.Dispatcher != null && !System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                                                            new Action(() => { UpdateView(runService); }));
            }
            else
            {
                UpdateView(runService);
            }

        }

        #region IDisposable Members

        private IList<IRunService> _lstRunServices;
        private IList<BackgroundWorker> _lstWorkers;
        private string _currentStatusFolderPath;
        private bool _disposed;
        private bool _bJobRunning;

        public void Dispose()
        {
            // Set first so that a background load reaching CreateRunService afterwards gets null
            // instead of creating another service.
            _disposed = true;
            Properties.Settings.Default.PropertyChanged -= SettingsChanged;
            FendeVel.Unity.Common.Properties.Settings.Default.PropertyChanged -= SettingsChanged;

            // Only services created by CreateRunService are in this list; those found in the
            // manager are left alone.
            lock (_lstRunServices)
            {
                foreach (IRunService service in _lstRunServices)
                {
                    service.Dispose();
                }
                _lstRunServices.Clear();
            }

            foreach (BackgroundWorker bw in _lstWorkers)
            {
                // The workers keep running, but their completion no longer reaches this presenter
                // or its view.
                bw.RunWorkerCompleted -= bw_RunWorkerCompleted;
            }
            _lstWorkers.Clear();

            // Assigning null through the property also unsubscribes StatusManagerHandler.
            ManagerService = null;
        }

        #endregion


        #endregion //methods

        #region properties

        private IDetailsStatusPortletView detailsView;
        /// <summary>
        /// Just an easier way to access the view without creating a whole bunch of casting.  Also sets Model.
        /// </summary>
        public IDetailsStatusPortletView DetailsView
        {
            get
            {
                return detailsView;
            }

            private set
            {
                if (detailsView == value)
                {
                    return;
                }

                detailsView = value;
                // View holds the same object, untyped.
                View = value;
                detailsView.Model = this;
            }
        }

        public bool IsEnabled
        {
            // Recomputed from CurrentService on every read rather than stored; UpdateView and
            // SettingsChanged raise it.
            get { return CurrentService != null; }
        }

        public bool IsRunStatusFolderChosen
        {
            // Reads the shared setting on every call. An empty folder means no history list and
            // keeps Delete All disabled.
            get { return !string.IsNullOrEmpty(FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder); }
        }

        private Uri statusIcon;
        public Uri StatusIcon
        {
            get
            {
                return statusIcon;
            }
            set
            {
                // An equal value raises nothing; the other bindable setters below use the same
                // check.
                if (statusIcon == value)
                {
                    return;
                }

                statusIcon = value;
                OnPropertyChanged("StatusIcon");
            }
        }

        private bool animatedIconVisibility;
        public bool AnimatedIconVisibility
        {
            get
            {
                return animatedIconVisibility;
            }
            set
            {
                if (animatedIconVisibility == value)
                {
                    return;
                }

                animatedIconVisibility = value;
                OnPropertyChanged("AnimatedIconVisibility");
            }
        }

        public DateTime? startRunTime;
        public DateTime? StartRunTime
        {
            get
            {
                return startRunTime;
            }
            set
            {
                if (startRunTime == value)
                {
                    return;
                }

                startRunTime = value;
                OnPropertyChanged("StartRunTime");
            }
        }

        public DateTime? endRunTime;
        public DateTime? EndRunTime
        {
            get
            {
                return endRunTime;
            }
            set
            {
                if (endRunTime == value)
                {
                    return;
                }

                endRunTime = value;
                OnPropertyChanged("EndRunTime");
            }
        }

        public string lastRunTime;
        public string LastRunTime
        {
            get
            {
                return lastRunTime;
            }
            set
            {
                if (lastRunTime == value)
                {
                    return;
                }

                lastRunTime = value;
                OnPropertyChanged("LastRunTime");
            }
        }

        private string currentRunStatus;
        public string CurrentRunStatus
        {
            get
            {
                // Appends the bracketed count, so status "Running" with count "3" reads "Running
                // (3)". With no count the result is "Running " with a trailing space, because the
                // null count concatenates as empty.
                return currentRunStatus + " " + StatusMessageCount;
            }
            set
            {
                if (currentRunStatus == value)
                {
                    return;
                }

                currentRunStatus = value;
                OnPropertyChanged("CurrentRunStatus");
            }
        }

        private string statusMessageCount;
        public string StatusMessageCount
        {
            get
            {
                if (!string.IsNullOrEmpty(statusMessageCount))
                {
                    return "(" + statusMessageCount + ")";
                }
                return null;
            }
            set
            {
                if (statusMessageCount == value)
                {
                    return;
                }

                statusMessageCount = value;
                OnPropertyChanged("StatusMessageCount");
                // CurrentRunStatus embeds this value, so both are raised.
                OnPropertyChanged("CurrentRunStatus");
            }
        }

        public object View
        {
            get;
            set;
        }

        private IRepositoryEntity repositoryEntity;
        public IRepositoryEntity RepositoryEntity
        {
            // A new job looks up its live run service and shows it, then rebuilds the history
            // list. Setting null skips the lookup but still empties the list.
            set
            {
                if (repositoryEntity == value)
                {
                    return;
                }

                repositoryEntity = value;
                if (repositoryEntity != null)
                {
                    var runSvc = ManagerService.FindService(repositoryEntity.Path.ToString());
                    UpdateView(runSvc);
                }
                UpdateStateFileList();

            }
            get
            {
                return repositoryEntity;
            }
        }

        IRepositoryEntity stateFileEntity;
        /// <summary>
        /// The entity of the selected history. It is set when that history's load completes,
        /// cleared with the selection, and read by CurrentService, ShowLogView and UpdateView's
        /// path check.
        /// </summary>
        public IRepositoryEntity StateFileEntity
        {
            get
            {
                return stateFileEntity;
            }
            set
            {
                if (stateFileEntity == value)
                {
                    return;
                }

                stateFileEntity = value;
            }
        }


        #endregion //properties

        #region viewmodel implementation

        /// <summary>
        /// Refreshes from whatever CurrentService resolves at this moment.
        /// </summary>
        void UpdateView()
        {
            UpdateView(CurrentService);
        }

        /// <summary>
        /// Delete All is enabled only when there are histories and a status folder is set. A null
        /// service clears every field and disables both commands. A non-null service is applied
        /// only when its path matches the job's or the selected state file's; any other service
        /// leaves fields and commands as they were. IsEnabled and Header are raised in every case.
        /// </summary>
        void UpdateView(IRunService runService)
        {
            cmdDeleteAll.IsEnabled = StateFiles.Count > 0 && IsRunStatusFolderChosen;

            if (runService == null)
            {
                SetRunState(null);
                LastRunTime = null;
                StartRunTime = null;
                EndRunTime = null;
                cmdViewLog.IsEnabled = false;
                cmdViewJob.IsEnabled = false;
            }
            else if (repositoryEntity.Path.ToString() == runService.Path || (stateFileEntity != null && stateFileEntity.Path.ToString() == runService.Path))
            {
                SetRunState(runService);
                LastRunTime = runService.FormattedLastRunElapsedTime;
                // Without a top run node, the start and end times keep their previous values.
                if (runService.TopRunNode != null)
                {
                    StartRunTime = runService.TopRunNode.StartTime;
                    EndRunTime = runService.TopRunNode.EndTime;
                }
                cmdViewLog.IsEnabled = true;
                cmdViewJob.IsEnabled = true;
            }
            OnPropertyChanged("IsEnabled");
            OnPropertyChanged("Header");
        }

        /// <summary>
        /// Copies the service's icon, animation flag, status text and message count into the
        /// bindable properties; null resets them to empty values.
        /// </summary>
        void SetRunState(IRunService runService)
        {
            if (runService != null)
            {
                StatusIcon = runService.StatusIconSmall;
                AnimatedIconVisibility = runService.StatusIconAnimated;
                //taking off time because we have two new fields for it in the ribbon now
                CurrentRunStatus = runService.FormattedStateMessage;
                StatusMessageCount = runService.StatusErrorWarningMessage;
            }
            else
            {
                StatusIcon = null;
                AnimatedIconVisibility = false;
                CurrentRunStatus = string.Empty;
                StatusMessageCount = null;
            }
        }

        /// <summary>
        /// Returns null once disposed. Reuses the manager's service for the state file if there is
        /// one; otherwise it resolves a new service, loads the state file into it and records it so
        /// Dispose can dispose it. The load message is discarded. Called from ShowLogView on the UI
        /// thread and from bw_LoadStateFile on a worker thread.
        /// </summary>
        IRunService CreateRunService(IRepositoryEntity statefile)
        {
            if (_disposed)
            {
                return null;
            }
            IRunService service = ManagerService?.FindRunServiceStateEntity(statefile);
            if (service == null)
            {
                service = Container.Resolve<IRunService>();
                string msg;
                service.LoadState(statefile, out msg);
                service.StateFileLocation = statefile.Path.ToString();
                lock (_lstRunServices)
                {
                    // A service finished after Dispose has emptied the list is disposed here.
                    if (_disposed)
                    {
                        service.Dispose();
                        return null;
                    }
                    _lstRunServices.Add(service);
                }
            }
            return service;
        }

        /// <summary>
        /// Clearing the selection drops the selected history's entity, so CurrentService is the
        /// live run again. Otherwise ignored while a job is running, so the live status stays on
        /// screen. Clearing the selection clears the view. Selecting a history clears the view,
        /// shows the progress indicator and loads the pair's First path on a BackgroundWorker.
        /// </summary>
        private void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (DetailsView.SelectedItem == null)
            {
                StateFileEntity = null;
            }
            if (_bJobRunning)
            {
                return;
            }

            if (DetailsView.SelectedItem == null)
            {
                UpdateView(null);
            }
            else
            {
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += bw_LoadStateFile;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                // Tracked so Dispose can detach its completion handler.
                _lstWorkers.Add(bw);
                UpdateViewOnMainThread(null);
                _progress.Visibility = System.Windows.Visibility.Visible;
                bw.RunWorkerAsync(DetailsView.SelectedItem.First);
            }
        }

        /// <summary>
        /// Runs on the worker thread. Creates the service and returns the path with the entity as
        /// the result, so completion can tell whether this load is still current before it records
        /// the entity in StateFileEntity.
        /// </summary>
        void bw_LoadStateFile(object sender, DoWorkEventArgs e)
        {
            string path = (string)e.Argument;

            var runSvcEntity = FoldersService.GetEntityByFilePath(path);
            CreateRunService(runSvcEntity);

            e.Result = new Pair<string, IRepositoryEntity>(path, runSvcEntity);
        }

        /// <summary>
        /// A result for an item that is no longer selected is ignored, and the progress indicator
        /// stays up for the newer load. For example, selecting A and then B quickly lets only B's
        /// completion hide the indicator and refresh the view from CurrentService.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var result = (Pair<string, IRepositoryEntity>)e.Result;
            if (DetailsView.SelectedItem != null && result.First == DetailsView.SelectedItem.First)
            {
                StateFileEntity = result.Second;
                _progress.Visibility = System.Windows.Visibility.Collapsed;
                UpdateView();
            }

            // Removed whether or not its result was used.
            _lstWorkers.Remove((BackgroundWorker)sender);
        }

        /// <summary>
        /// Rebuilds the history list and its delete commands from the engine. All three collections
        /// are emptied first, so an unset job, an empty folder or a null cursor leaves an empty
        /// list. The folder, even an empty one, is stored for SettingsChanged to compare against.
        /// </summary>
        private void UpdateStateFileList()
        {
            StateFiles.Clear();
            DeleteSelectedCommands.Clear();
            DeleteFromCommands.Clear();

            _currentStatusFolderPath = FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder;
            if (RepositoryEntity == null || string.IsNullOrEmpty(FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder))
            {
                return;
            }

            string metadataId = RepositoryEntity.GetAttributeValue("METADATA_ID") as string;
            IWFECursor cursor;
            EngineService.WorkFlowEngine.ListWFStateFiles(metadataId, _currentStatusFolderPath, out cursor);
            if (cursor == null)
            {
                return;
            }
            // Rows are pushed and then popped, so the list shows them in reverse cursor order:
            // rows r1, r2, r3 become r3, r2, r1.
            Stack<Pair<string, string>> stackStates = new Stack<Pair<string, string>>();
            while (cursor.NextRow() == CursorState.CursorRow)
            {
                // Column 0 becomes the pair's First, which the rest of the code passes as the file
                // path; column 1 becomes Second, used as display and command text.
                string name = cursor.GetCurrentRowValue(0);
                string path = cursor.GetCurrentRowValue(1);
                stackStates.Push(new Pair<string, string>(name, path));
            }
            while (stackStates.Count > 0)
            {
                Pair<string, string> file = stackStates.Pop();
                StateFiles.Add(file);

                // file is declared inside the loop, so each command captures its own entry.
                var deleteSelectedCommand = new VisualCommand(() => DeleteSelectedHistory(file), file.Second.ToString()) { IsEnabled = true };
                DeleteSelectedCommands.Add(deleteSelectedCommand);
                var deleteFromCommand = new VisualCommand(() => DeleteHistoriesFrom(file), file.Second.ToString()) { IsEnabled = true };
                DeleteFromCommands.Add(deleteFromCommand);
            }

            if (StateFiles.Count > 0)
            {
                // Picks the first history; once selection handling is wired, this starts loading
                // it.
                DetailsView.SelectedItem = StateFiles[0];
            }

            // Raised for bindings to the property itself, in addition to the collection's own
            // change events.
            OnPropertyChanged("StateFiles");
        }

        public ObservableCollection<Pair<string, string>> StateFiles { get; set; }

        #region IPortletPresenter Members

        public PortletsContainerSide Side
        {
            get
            {
                // Places the portlet on the container's right side.
                return PortletsContainerSide.Right;
            }
        }

        public object Header
        {
            get
            {
                // Constant resource text; it is raised elsewhere only so bindings read it again.
                return Properties.Resources.DetailsStatusPortletPresenterHeader;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property names are plain strings, so a misspelt name raises an event that no binding
        /// reacts to.
        /// </summary>
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #endregion //viewmodel implementation
    }
}
