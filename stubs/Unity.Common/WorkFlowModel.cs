// Stand-in for the host studio's flow model (FendeVel.Unity.WorkFlowModel.*, DotNetCurVer's step
// engine types): nodes, parameters, connections, flow copies and XML, with working bodies and only
// the members Unity.Jobs calls. A data-flow step's engine view reads its field-map table: the
// field-name column gives the inputs it reads, the output-name column the outputs it writes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel;
using FendeVel.Unity.WorkFlowModel;

namespace FendeVel.Unity.WorkFlowModel
{
    public static class NodeEvents
    {
        public const string OBJECT_CHANGED = "object_changed";
        public const string PARAMETERS_CHANGED = "parameters_changed";
    }

    public class WFEventArgs : EventArgs
    {
        public WFEventArgs(string propertyChanged, object oldValue, object newValue)
            : this(propertyChanged, oldValue, newValue, null) { }

        public WFEventArgs(string propertyChanged, object oldValue, object newValue, object tag)
        {
            PropertyChanged = propertyChanged;
            OldValue = oldValue;
            NewValue = newValue;
            Tag = tag;
        }

        public string PropertyChanged { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
        public object Tag { get; private set; }
    }
}

namespace FendeVel.Unity.WorkFlowModel.Objects
{
    public static class NodeParameterEvents
    {
        public const string VALUE_CHANGED = "value_changed";
    }

    public class NodeParameterEventArgs : EventArgs
    {
        public NodeParameterEventArgs(string propertyChanged) { PropertyChanged = propertyChanged; }
        public string PropertyChanged { get; private set; }
    }

    public delegate void NodeParameterChangeHandler(object sender, NodeParameterEventArgs eventArgs);

    public interface INodeParameter
    {
        string Name { get; }
        string Description { get; set; }
        string NullMacro { get; set; }
        INode Owner { get; set; }
        IList<string> Values { get; set; }
        event NodeParameterChangeHandler NodeParameterChange;
    }

    public interface IStringNodeParameter : INodeParameter
    {
        string DefaultValue { get; set; }
        bool IsResource { get; set; }
        bool IsPassword { get; set; }
    }

    public interface ITableNodeParameter : INodeParameter
    {
        int RowCount { get; }
        IList<string> Columns { get; }
        void AddRow(params string[] cells);
        void DeleteRow(int row);
        string GetDefaultValue(string column, int row);
        void SetDefaultValue(string column, int row, string value);
        ITableNodeParameter SourceParameter { get; }
        ITableJobVariable SourceVariable { get; }
        IDictionary<string, string> ColumnMappings { get; }
        void SetSourceBinding(ITableNodeParameter parameter, ITableJobVariable variable, IDictionary<string, string> mappings);
    }

    public interface ITableJobVariable
    {
        string Name { get; }
    }

    public class TableJobVariable : ITableJobVariable
    {
        public TableJobVariable(string name) { Name = name; }
        public string Name { get; private set; }
    }

    /// <summary>Common part of parameters: the values list and the change notice.</summary>
    public abstract class NodeParameter : INodeParameter
    {
        protected NodeParameter(string name) { Name = name; ValueList = new List<string>(); }

        protected List<string> ValueList;
        public string Name { get; private set; }
        public string Description { get; set; }
        public string NullMacro { get; set; }
        public INode Owner { get; set; }
        public event NodeParameterChangeHandler NodeParameterChange;

        public virtual IList<string> Values
        {
            get { return new List<string>(ValueList); }
            set
            {
                ValueList = value == null ? new List<string>() : new List<string>(value);
                OnChanged();
            }
        }

        protected void OnChanged()
        {
            NodeParameterChange?.Invoke(this, new NodeParameterEventArgs(NodeParameterEvents.VALUE_CHANGED));
        }

        public abstract NodeParameter Clone();
    }

    public class NodeStringParameter : NodeParameter, IStringNodeParameter
    {
        public NodeStringParameter(string name, string value) : base(name) { ValueList.Add(value); }

        public bool IsResource { get; set; }
        public bool IsPassword { get; set; }

        public string DefaultValue
        {
            get { return ValueList.Count > 0 ? ValueList[0] : null; }
            set
            {
                if (ValueList.Count == 0) ValueList.Add(value); else ValueList[0] = value;
                OnChanged();
            }
        }

        public override NodeParameter Clone()
        {
            return new NodeStringParameter(Name, DefaultValue) { IsResource = IsResource, IsPassword = IsPassword, Description = Description, NullMacro = NullMacro };
        }
    }

    /// <summary>A table held row by row in Values, cells joined by tabs.</summary>
    public class TableNodeParameter : NodeParameter, ITableNodeParameter
    {
        public TableNodeParameter(string name, params string[] columns) : base(name)
        {
            Columns = columns.ToList();
            ColumnMappings = new Dictionary<string, string>();
        }

        public IList<string> Columns { get; private set; }
        public int RowCount { get { return ValueList.Count; } }
        public ITableNodeParameter SourceParameter { get; private set; }
        public ITableJobVariable SourceVariable { get; private set; }
        public IDictionary<string, string> ColumnMappings { get; private set; }

        /// <summary>Fills the table from another node's table, or from a table variable, column by column.</summary>
        public void SetSourceBinding(ITableNodeParameter parameter, ITableJobVariable variable, IDictionary<string, string> mappings)
        {
            SourceParameter = parameter;
            SourceVariable = variable;
            ColumnMappings = new Dictionary<string, string>(mappings ?? new Dictionary<string, string>());
            OnChanged();
        }

        public void AddRow(params string[] cells)
        {
            ValueList.Add(string.Join("\t", cells));
            OnChanged();
        }

        public void DeleteRow(int row)
        {
            ValueList.RemoveAt(row);
            OnChanged();
        }

        public string GetDefaultValue(string column, int row)
        {
            return ValueList[row].Split('\t')[Columns.IndexOf(column)];
        }

        public void SetDefaultValue(string column, int row, string value)
        {
            string[] cells = ValueList[row].Split('\t');
            cells[Columns.IndexOf(column)] = value;
            ValueList[row] = string.Join("\t", cells);
            OnChanged();
        }

        public override NodeParameter Clone()
        {
            return new TableNodeParameter(Name, Columns.ToArray())
            {
                ValueList = new List<string>(ValueList), Description = Description, NullMacro = NullMacro,
                SourceParameter = SourceParameter, SourceVariable = SourceVariable,
                ColumnMappings = new Dictionary<string, string>(ColumnMappings)
            };
        }
    }

    public interface INode
    {
        string ID { get; }
        string Name { get; set; }
        string NodeType { get; }
        IFlowContainer FlowContainer { get; }
        IList<INode> Successors { get; }
        IList<INodeParameter> InputParameters { get; }
        IList<INodeParameter> OutputParameters { get; }
        bool IsSequenceNumberEditable { get; }
        bool IsSerialProcessing { get; set; }
        bool IsDefaultTarget { get; set; }
        int SequenceNumber { get; set; }
        bool CanCreateParameterMappings { get; }
        INodeParameter GetInputParameter(string name);
        void GetSuccessorSlot(int successor, out int slot, out int input);
        IDictionary<string, string> GetProperties();
        void SetProperties(IDictionary<string, string> properties);
        void FireChangedEvent(WFEventArgs args);
        event EventHandler<WFEventArgs> Changed;
    }

    public interface IDataFlowNode : INode
    {
        IDataFlow DataFlow { get; }
        int NumberOfSuccessorNodes { get; }
        IAEStep EngineNode { get; }
        IAEStepParameterSet ParameterSet { get; }
        IDFGUIItem GetGuiItem(INodeDefinition definition, bool refresh);
        void Refresh();
        void RefreshInputParameters();
        void RefreshOutputParameters();
        void FireInputFieldChanged(int changeType, int slot, string name, string oldName);
    }

    public interface IWorkFlowNode : INode
    {
        bool IsBreakpoint { get; set; }
        bool IsMappingSourceValid(IWorkFlowNode source, out string message);
    }

    public interface IFlowContainer : IDisposable
    {
        string ID { get; set; }
        string Name { get; set; }
        string Path { get; set; }
        string RepositoryName { get; set; }
        IList<INode> Nodes { get; }
        IList<ITableJobVariable> TableVariables { get; }
        INode FindNode(string id);
        IFlowContainer Copy();
        string GetAsXML();
    }

    public interface IDataFlow : IFlowContainer
    {
        IWorkFlowJob WorkFlowJob { get; set; }
    }

    public interface IWorkFlowJob : IFlowContainer
    {
        IList<IWorkFlowNode> GetAllBreakpointNodes();
    }

    public class Node : INode
    {
        private List<INodeParameter> parameters = new List<INodeParameter>();
        private List<INodeParameter> outputs = new List<INodeParameter>();
        internal FlowContainer Container;

        public Node(string id, string name, string nodeType)
        {
            ID = id;
            Name = name;
            NodeType = nodeType;
            IsSequenceNumberEditable = true;
        }

        public string ID { get; private set; }
        public string Name { get; set; }
        public string NodeType { get; private set; }
        public bool IsSequenceNumberEditable { get; set; }
        public bool IsSerialProcessing { get; set; }
        public bool IsDefaultTarget { get; set; }
        public int SequenceNumber { get; set; }
        public bool CanCreateParameterMappings { get; set; }
        public IFlowContainer FlowContainer { get { return Container; } }
        public IList<INodeParameter> InputParameters { get { return parameters.AsReadOnly(); } }
        public IList<INodeParameter> OutputParameters { get { return outputs.AsReadOnly(); } }
        public event EventHandler<WFEventArgs> Changed;

        public IList<INode> Successors
        {
            get { return Container.Connections.Where(c => c.From == this).Select(c => (INode)c.To).ToList(); }
        }

        public void AddInputParameter(INodeParameter parameter)
        {
            parameter.Owner = this;
            parameters.Add(parameter);
        }

        public void AddOutputParameter(INodeParameter parameter)
        {
            parameter.Owner = this;
            outputs.Add(parameter);
        }

        public INodeParameter GetInputParameter(string name)
        {
            return parameters.FirstOrDefault(p => p.Name == name);
        }

        public void GetSuccessorSlot(int successor, out int slot, out int input)
        {
            Connection c = Container.Connections.Where(x => x.From == this).ElementAt(successor);
            slot = c.Slot;
            input = c.Input;
        }

        public IDictionary<string, string> GetProperties()
        {
            return new Dictionary<string, string> { { "Name", Name } };
        }

        public void SetProperties(IDictionary<string, string> properties)
        {
            Name = properties["Name"];
        }

        public void FireChangedEvent(WFEventArgs args)
        {
            Changed?.Invoke(this, args);
        }

        internal virtual Node CloneNode()
        {
            var copy = (Node)MemberwiseClone();
            copy.parameters = new List<INodeParameter>();
            copy.outputs = new List<INodeParameter>();
            foreach (NodeParameter p in parameters) copy.AddInputParameter(p.Clone());
            foreach (NodeParameter p in outputs) copy.AddOutputParameter(p.Clone());
            copy.Changed = null;
            return copy;
        }
    }

    public class DataFlowNode : Node, IDataFlowNode, IAEStep
    {
        public DataFlowNode(string id, string name, string nodeType) : base(id, name, nodeType) { }

        public IDataFlow DataFlow { get { return Container as IDataFlow; } }
        public int NumberOfSuccessorNodes { get { return Successors.Count; } }
        public IAEStep EngineNode { get { return this; } }
        public IAEStepParameterSet ParameterSet { get { return new AEStepParameterSet(this); } }
        public event Action<int, int, string, string> InputFieldChanged;

        public IDFGUIItem GetGuiItem(INodeDefinition definition, bool refresh)
        {
            return definition == null ? null : definition.CreateGuiItem(this);
        }

        public void Refresh() { }
        public void RefreshInputParameters() { }
        public void RefreshOutputParameters() { }

        public void FireInputFieldChanged(int changeType, int slot, string name, string oldName)
        {
            InputFieldChanged?.Invoke(changeType, slot, name, oldName);
        }

        private IList<string> FieldMapColumn(string column)
        {
            var table = GetInputParameter(ArchitectConstants.AE_STD_FIELD_MAP_NAME) as ITableNodeParameter;
            var names = new List<string>();
            for (int i = 0; table != null && i < table.RowCount; i++) names.Add(table.GetDefaultValue(column, i));
            return names;
        }

        public IAEStepInputNames GetInputNames()
        {
            return new AEStepNames(FieldMapColumn(ArchitectConstants.AE_STD_PMCI_FIELDNAME));
        }

        public IAEStepOutputItems GetDistinctOutputNames(bool includeHidden)
        {
            return new AEStepNames(FieldMapColumn(ArchitectConstants.AE_STD_PMCI_OUTPUTNAME).Distinct().ToList());
        }
    }

    public class WorkFlowNode : Node, IWorkFlowNode
    {
        public WorkFlowNode(string id, string name, string nodeType) : base(id, name, nodeType) { }

        public bool IsBreakpoint { get; set; }

        /// <summary>A source is valid when it runs before this node in the flow.</summary>
        public bool IsMappingSourceValid(IWorkFlowNode source, out string message)
        {
            var seen = new HashSet<INode>();
            var queue = new Queue<INode>(new INode[] { source });
            while (queue.Count > 0)
            {
                INode n = queue.Dequeue();
                if (n == this) { message = null; return true; }
                if (seen.Add(n)) foreach (INode s in n.Successors) queue.Enqueue(s);
            }
            message = string.Format("{0} does not run before {1}.", source == null ? "(none)" : source.Name, Name);
            return false;
        }
    }

    public class Connection
    {
        public Node From;
        public Node To;
        public int Slot;
        public int Input;
    }

    public class FlowContainer : IFlowContainer
    {
        internal readonly List<Connection> Connections = new List<Connection>();
        private readonly List<INode> nodes = new List<INode>();

        public string ID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string RepositoryName { get; set; }
        public bool IsDisposed { get; private set; }
        public IList<INode> Nodes { get { return nodes.AsReadOnly(); } }
        public IList<ITableJobVariable> TableVariables { get; } = new List<ITableJobVariable>();

        public T Add<T>(T node) where T : Node
        {
            node.Container = this;
            nodes.Add(node);
            return node;
        }

        public void Connect(INode from, INode to, int slot, int input)
        {
            Connections.Add(new Connection { From = (Node)from, To = (Node)to, Slot = slot, Input = input });
        }

        public INode FindNode(string id)
        {
            return nodes.FirstOrDefault(n => n.ID == id);
        }

        public virtual IFlowContainer Copy()
        {
            var copy = (FlowContainer)Activator.CreateInstance(GetType());
            copy.ID = ID; copy.Name = Name; copy.Path = Path; copy.RepositoryName = RepositoryName;
            foreach (Node n in nodes) copy.Add(n.CloneNode());
            foreach (Connection c in Connections)
                copy.Connect(copy.FindNode(c.From.ID), copy.FindNode(c.To.ID), c.Slot, c.Input);
            return copy;
        }

        public string GetAsXML()
        {
            var root = new XElement(GetType().Name,
                new XAttribute("ID", ID ?? ""), new XAttribute("Name", Name ?? ""),
                nodes.Select(n => new XElement("Node", new XAttribute("ID", n.ID), new XAttribute("Name", n.Name),
                    new XAttribute("Type", n.NodeType),
                    n.InputParameters.Select(p => new XElement("Parameter", new XAttribute("Name", p.Name),
                        p.Values.Select(v => new XElement("Value", v)))))),
                Connections.Select(c => new XElement("Connection", new XAttribute("From", c.From.ID),
                    new XAttribute("To", c.To.ID), new XAttribute("Slot", c.Slot), new XAttribute("Input", c.Input))));
            return root.ToString();
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class DataFlow : FlowContainer, IDataFlow
    {
        public IWorkFlowJob WorkFlowJob { get; set; }
    }

    public class WorkFlowJob : FlowContainer, IWorkFlowJob
    {
        public IList<IWorkFlowNode> GetAllBreakpointNodes()
        {
            return Nodes.OfType<IWorkFlowNode>().Where(n => n.IsBreakpoint).ToList();
        }
    }
}

namespace FendeVel.Unity.DotNetCurVer.WorkFlowModel
{
    using FendeVel.Unity.WorkFlowModel.Objects;

    public static class ArchitectConstants
    {
        public const string AE_STD_FIELD_MAP_NAME = "FIELD_MAP";
        public const string AE_STD_PMCI_FIELDNAME = "FIELDNAME";
        public const string AE_STD_PMCI_OUTPUTNAME = "OUTPUTNAME";
    }

    public interface IAEStepInputNames
    {
        int GetCount();
        string GetInputName(int index);
    }

    public interface IAEStepOutputItem
    {
        string GetName();
    }

    public interface IAEStepOutputItems
    {
        int GetCount();
        IAEStepOutputItem GetOutputItem(int index);
    }

    public interface IAEStep
    {
        IAEStepInputNames GetInputNames();
        IAEStepOutputItems GetDistinctOutputNames(bool includeHidden);
    }

    public interface IAEStepParameterMatrix
    {
        int GetNumberOfRows();
        int GetNumberOfColumns();
        string GetValue(int column, int row, bool resolve);
        void SetValue(int column, int row, string value);
    }

    public interface IAEStepParameterSet
    {
        bool HasMacroSubstitution();
        int GetParameterMatrixCount();
        IAEStepParameterMatrix GetParameterMatrix(int index);
    }

    /// <summary>The step's native plug-in definition (a native library in the studio).</summary>
    public interface INodeDefinition : IDisposable
    {
        IDFGUIItem CreateGuiItem(IDataFlowNode node);
    }

    /// <summary>The step's native property dialog and summary text.</summary>
    public interface IDFGUIItem
    {
        bool DisplayProperties();
        string GetTextLine(int line);
        bool InputFieldChange(int changeType, int slot, string name, string oldName);
        void PostProcessing();
        void Refresh();
    }

    internal class AEStepNames : IAEStepInputNames, IAEStepOutputItems
    {
        private readonly IList<string> names;
        public AEStepNames(IList<string> names) { this.names = names; }
        public int GetCount() { return names.Count; }
        public string GetInputName(int index) { return names[index]; }
        public IAEStepOutputItem GetOutputItem(int index) { return new Item { Name = names[index] }; }
        private class Item : IAEStepOutputItem { public string Name; public string GetName() { return Name; } }
    }

    /// <summary>Each table parameter of a step is one matrix; a macro is a %%NAME%% cell.</summary>
    internal class AEStepParameterSet : IAEStepParameterSet
    {
        private readonly List<ITableNodeParameter> tables;
        public AEStepParameterSet(INode node) { tables = node.InputParameters.OfType<ITableNodeParameter>().ToList(); }

        public bool HasMacroSubstitution()
        {
            return tables.Any(t => t.Values.Any(v => System.Text.RegularExpressions.Regex.IsMatch(v, "%%[^%]+%%")));
        }

        public int GetParameterMatrixCount() { return tables.Count; }
        public IAEStepParameterMatrix GetParameterMatrix(int index) { return new Matrix(tables[index]); }

        private class Matrix : IAEStepParameterMatrix
        {
            private readonly ITableNodeParameter t;
            public Matrix(ITableNodeParameter t) { this.t = t; }
            public int GetNumberOfRows() { return t.RowCount; }
            public int GetNumberOfColumns() { return t.Columns.Count; }
            public string GetValue(int column, int row, bool resolve) { return t.GetDefaultValue(t.Columns[column], row); }
            public void SetValue(int column, int row, string value) { t.SetDefaultValue(t.Columns[column], row, value); }
        }
    }
}

namespace FendeVel.Unity.DotNetCurVer.WorkFlowModel.BkupEngineCode
{
    public static class ArchitectItemChangeType
    {
        public const int Add = 0;
        public const int Delete = 1;
        public const int Rename = 2;
    }
}
