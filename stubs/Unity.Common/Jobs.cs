// Stand-in for the host studio's job, run and management-server services
// (FendeVel.Unity.Common.Services.Job, FendeVel.Unity.WorkFlowModel.Run/.Services, EngineWrapper,
// DotNetWorkFlowEngine): only the members Unity.Jobs calls. Run state and run histories are read
// from files on disk ("key=value" lines); nothing is canned.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.WorkFlowModel.Objects;
using FendeVel.Unity.WorkFlowModel.Run;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.WorkFlowModel.Run
{
    public enum RunState { NotRun, Running, Paused, Completed, Failed, Cancelled }

    public static class RunStatusChanges
    {
        public const string RUN_SERVICE_ADDED = "run_service_added";
        public const string RUN_SERVICE_REMOVED = "run_service_removed";
        public const string RUN_SERVICE_CHANGED = "run_service_changed";
    }

    public class RunStatusManagerEventArgs : EventArgs
    {
        public RunStatusManagerEventArgs(IRunService runService, string propertyChanged)
        {
            RunService = runService;
            PropertyChanged = propertyChanged;
        }

        public IRunService RunService { get; private set; }
        public string PropertyChanged { get; private set; }
    }
}

namespace FendeVel.Unity.WorkFlowModel.Services
{
    public interface IWorkFlowService
    {
    }

    public class WorkFlowService : IWorkFlowService
    {
    }
}

namespace FendeVel.Unity.DotNetWorkFlowEngine
{
    public class WorkFlowEngineException : Exception
    {
        public WorkFlowEngineException(string message) : base(message) { }
    }

    public static class WF_UUID
    {
        public static string GetUniqueId() { return Guid.NewGuid().ToString("N").ToUpperInvariant(); }
    }

    public enum CursorState { CursorRow, CursorEnd }

    public interface IWFECursor
    {
        CursorState NextRow();
        string GetCurrentRowValue(int column);
    }

    public class ListCursor : IWFECursor
    {
        private readonly IList<string[]> rows;
        private int current = -1;
        public ListCursor(IList<string[]> rows) { this.rows = rows; }
        public CursorState NextRow() { return ++current < rows.Count ? CursorState.CursorRow : CursorState.CursorEnd; }
        public string GetCurrentRowValue(int column) { return rows[current][column]; }
    }
}

namespace FendeVel.Unity.EngineWrapper
{
    using FendeVel.Unity.DotNetWorkFlowEngine;

    public interface IWorkFlowEngine
    {
        void ListWFStateFiles(string metadataId, string folder, out IWFECursor cursor);
        bool DeleteJobState(string metadataId, string stateFile, out string message);
    }

    /// <summary>
    /// A job's saved run states are the files "METADATAID_*.state" of the status folder; the cursor
    /// gives (path, name) rows, oldest first.
    /// </summary>
    public class WorkFlowEngine : IWorkFlowEngine
    {
        public void ListWFStateFiles(string metadataId, string folder, out IWFECursor cursor)
        {
            cursor = null;
            if (!Directory.Exists(folder)) return;
            cursor = new ListCursor(Directory.GetFiles(folder, metadataId + "_*.state")
                .OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new[] { f, Path.GetFileNameWithoutExtension(f) }).ToList());
        }

        public bool DeleteJobState(string metadataId, string stateFile, out string message)
        {
            if (!File.Exists(stateFile) || !Path.GetFileName(stateFile).StartsWith(metadataId + "_", StringComparison.Ordinal))
            {
                message = "No run state " + stateFile + " for job " + metadataId;
                return false;
            }
            File.Delete(stateFile);
            message = null;
            return true;
        }
    }
}

namespace FendeVel.Unity.Common.Services.Job
{
    using FendeVel.Unity.Common.Undo;
    using FendeVel.Unity.Common.Views.InputsOutputs;

    public enum EditorState { Designing, Runtime }

    public interface INodePM
    {
        INode Node { get; }
    }

    public interface IRunNodePM
    {
        INodeParameterPM GetInputParameter(string name);
    }

    public interface INodeActionEventArgs
    {
        INode Node { get; }
        INodePM NodePM { get; }
        IRunNodePM RunNodePM { get; }
        IJobService JobService { get; }
        IUnityContainer JobContainer { get; }
        object VisualParent { get; }
        EditorState EditorState { get; }
        bool IsEditable { get; }
    }

    public class NodeActionEventArgs : INodeActionEventArgs
    {
        public INode Node { get; set; }
        public INodePM NodePM { get; set; }
        public IRunNodePM RunNodePM { get; set; }
        public IJobService JobService { get; set; }
        public IUnityContainer JobContainer { get; set; }
        public object VisualParent { get; set; }
        public EditorState EditorState { get; set; }
        public bool IsEditable { get; set; }
    }

    public interface IJobService
    {
        IUndoManager UndoManager { get; set; }
        IFlowContainer WorkFlowContainer { get; }
        IEnumerable<INode> GetAllNodes();
        INodePM GetNodePMByModel(INode node);
        void UpdateDetailsForNode(INodePM nodePM);
    }

    /// <summary>The open job: its flow, its undo history and the nodes whose details were redrawn.</summary>
    public class JobService : IJobService
    {
        public readonly List<INodePM> UpdatedDetails = new List<INodePM>();

        public JobService(IFlowContainer flow, IUndoManager undoManager)
        {
            WorkFlowContainer = flow;
            UndoManager = undoManager;
        }

        public IUndoManager UndoManager { get; set; }
        public IFlowContainer WorkFlowContainer { get; private set; }
        public IEnumerable<INode> GetAllNodes() { return WorkFlowContainer.Nodes; }
        public INodePM GetNodePMByModel(INode node) { return new NodePM { Node = node }; }
        public void UpdateDetailsForNode(INodePM nodePM) { UpdatedDetails.Add(nodePM); }

        private class NodePM : INodePM { public INode Node { get; set; } }
    }

    public interface IJobIconService
    {
    }

    public class JobIconService : IJobIconService
    {
    }

    /// <summary>A node as a run shows it: its tables and variables with the values they ran with.</summary>
    public interface IRunWorkFlowObjectPM
    {
        string Name { get; }
        IList<INodeParameterPM> InputParameters { get; }
        IList<INodeParameterPM> OutputParameters { get; }
        IList<IJobVariablePM> Variables { get; }
    }

    public interface IJobVariablePM
    {
        string Name { get; }
        void DisplayValue();
    }

    public class RunNodeTimes
    {
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
    }

    public interface IRunService : IDisposable
    {
        string Path { get; }
        RunState State { get; }
        string StateFileLocation { get; set; }
        string FormattedLastRunElapsedTime { get; }
        string FormattedStateMessage { get; }
        string StatusErrorWarningMessage { get; }
        Uri StatusIconSmall { get; }
        bool StatusIconAnimated { get; }
        RunNodeTimes TopRunNode { get; }
        bool LoadState(IRepositoryEntity stateFile, out string message);
    }

    /// <summary>
    /// A run of a job; LoadState reads a state file of "key=value" lines, and the run status
    /// manager then holds the run under that file until the run is disposed.
    /// </summary>
    public class RunService : IRunService
    {
        private readonly RunStatusManagerService manager;

        public RunService(IRunStatusManagerService manager) { this.manager = manager as RunStatusManagerService; }

        public string Path { get; set; }
        public RunState State { get; set; }
        public string StateFileLocation { get; set; }
        public int Errors { get; set; }
        public int Warnings { get; set; }
        public RunNodeTimes TopRunNode { get; set; }
        public bool IsDisposed { get; private set; }

        public string FormattedLastRunElapsedTime
        {
            get { return TopRunNode == null || TopRunNode.EndTime == null ? null : (TopRunNode.EndTime - TopRunNode.StartTime).ToString(); }
        }

        public string FormattedStateMessage { get { return State.ToString(); } }

        public string StatusErrorWarningMessage
        {
            get { return Errors + Warnings == 0 ? null : Errors + " errors, " + Warnings + " warnings"; }
        }

        public Uri StatusIconSmall { get { return new Uri("pack://application:,,,/Unity.Images;component/Images/Status/" + State + "16.png"); } }
        public bool StatusIconAnimated { get { return State == RunState.Running; } }

        public bool LoadState(IRepositoryEntity stateFile, out string message)
        {
            string file = stateFile.Path.Path;
            if (!File.Exists(file)) { message = "No state file " + file; return false; }
            var values = File.ReadAllLines(file).Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
            string v;
            Path = values.TryGetValue("Path", out v) ? v : null;
            State = values.TryGetValue("State", out v) ? (RunState)Enum.Parse(typeof(RunState), v) : RunState.NotRun;
            Errors = values.TryGetValue("Errors", out v) ? int.Parse(v) : 0;
            Warnings = values.TryGetValue("Warnings", out v) ? int.Parse(v) : 0;
            TopRunNode = new RunNodeTimes
            {
                StartTime = values.TryGetValue("Start", out v) ? DateTime.Parse(v) : (DateTime?)null,
                EndTime = values.TryGetValue("End", out v) ? DateTime.Parse(v) : (DateTime?)null
            };
            StateFileLocation = stateFile.Path.ToString();
            manager?.Hold(this);
            message = null;
            return true;
        }

        public void Dispose()
        {
            IsDisposed = true;
            manager?.Release(this);
        }
    }

    public delegate void RunStatusManagerEventHandler(IRunStatusManagerService sender, RunStatusManagerEventArgs e);

    public interface IRunStatusManagerService
    {
        event RunStatusManagerEventHandler ManagerChangedEvent;
        IRunService FindService(string path);
        IRunService FindRunServiceStateEntity(IRepositoryEntity stateFile);
    }

    /// <summary>Holds the live run of each job path and the runs loaded from state files.</summary>
    public class RunStatusManagerService : IRunStatusManagerService
    {
        private readonly List<IRunService> services = new List<IRunService>();

        public event RunStatusManagerEventHandler ManagerChangedEvent;

        public void Add(IRunService service)
        {
            services.Add(service);
            Raise(service, RunStatusChanges.RUN_SERVICE_ADDED);
        }

        public void Remove(IRunService service)
        {
            services.Remove(service);
            Raise(service, RunStatusChanges.RUN_SERVICE_REMOVED);
        }

        /// <summary>Holds a run loaded from a state file; a live run comes with Add.</summary>
        internal void Hold(IRunService service) { if (!services.Contains(service)) services.Add(service); }

        internal void Release(IRunService service) { services.Remove(service); }

        public void Raise(IRunService service, string change)
        {
            ManagerChangedEvent?.Invoke(this, new RunStatusManagerEventArgs(service, change));
        }

        public IRunService FindService(string path)
        {
            return services.FirstOrDefault(s => s.StateFileLocation == null && s.Path == path);
        }

        public IRunService FindRunServiceStateEntity(IRepositoryEntity stateFile)
        {
            return stateFile == null ? null : services.FirstOrDefault(s => s.StateFileLocation == stateFile.Path.ToString());
        }
    }

    public enum DmsJobExecutionState { JOB_IS_QUEUED, JOB_IS_EXECUTING, JOB_COMPLETED, JOB_FAILED }

    public interface IDMSJobEntity : IEntity
    {
        string Content { get; set; }
        string Path { get; set; }
        IDMSRunHistory DMSRunHistory { get; set; }
        DateTime UpdatedDateTime { get; set; }
    }

    public class DMSJobEntity : IDMSJobEntity
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public string Type { get; set; }
        public string Content { get; set; }
        public string Path { get; set; }
        public IDMSRunHistory DMSRunHistory { get; set; }
        public DateTime UpdatedDateTime { get; set; }
    }

    public interface IDMSRunHistory
    {
        string ID { get; }
        string Name { get; set; }
        string ObjectType { get; set; }
        string DisplayType { get; }
        string RequestId { get; set; }
        DmsJobExecutionState RunState { get; set; }
        string StateFileName { get; set; }
        bool HasState { get; set; }
        IDMSJobEntity Entity { get; set; }
    }

    public class DMSRunHistory : IDMSRunHistory
    {
        public DMSRunHistory(string id) { ID = id; }

        public string ID { get; private set; }
        public string Name { get; set; }
        public string ObjectType { get; set; }
        public string DisplayType { get { return FendeVel.Unity.Common.Objects.ObjectTypes.ConvertToVisualType(ObjectType); } }
        public string RequestId { get; set; }
        public DmsJobExecutionState RunState { get; set; }
        public string StateFileName { get; set; }
        public bool HasState { get; set; }
        public IDMSJobEntity Entity { get; set; }
    }
}

namespace FendeVel.Unity.Common.Services
{
    using FendeVel.Unity.Common.Services.Job;

    public interface IManagementServersService
    {
        void RefreshRunHistory(IDMSRunHistory history);
        StreamReader GetExecutingJobInfo(IDMSRunHistory history, ref string error);
        bool GetStateInformation(IDMSRunHistory history, string fileName, out string error);
    }

    /// <summary>
    /// The management server's run histories, read from the folder that the ManagementServerFolder
    /// setting names: "ID.history" holds the history's "key=value" lines, and the state files sit
    /// beside it.
    /// </summary>
    public class ManagementServersService : IManagementServersService
    {
        private static string Folder { get { return FendeVel.Unity.Common.Properties.Settings.Default.ManagementServerFolder; } }

        public void RefreshRunHistory(IDMSRunHistory history)
        {
            string file = Path.Combine(Folder, history.ID + ".history");
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
            {
                string key = line.Substring(0, line.IndexOf('=')), value = line.Substring(line.IndexOf('=') + 1);
                switch (key)
                {
                    case "Name": history.Name = value; break;
                    case "ObjectType": history.ObjectType = value; break;
                    case "RequestId": history.RequestId = value; break;
                    case "RunState": history.RunState = (DmsJobExecutionState)Enum.Parse(typeof(DmsJobExecutionState), value); break;
                    case "StateFileName": history.StateFileName = value; break;
                    case "HasState": history.HasState = bool.Parse(value); break;
                }
            }
        }

        public StreamReader GetExecutingJobInfo(IDMSRunHistory history, ref string error)
        {
            string file = Path.Combine(Folder, history.StateFileName ?? "");
            if (!File.Exists(file))
            {
                error = "The server has no status for " + history.Name;
                return null;
            }
            return new StreamReader(new MemoryStream(File.ReadAllBytes(file)));
        }

        public bool GetStateInformation(IDMSRunHistory history, string fileName, out string error)
        {
            error = File.Exists(Path.Combine(Folder, fileName ?? "")) ? null : "The server has no state file " + fileName;
            return error == null;
        }
    }
}
