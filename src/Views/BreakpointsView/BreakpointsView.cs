/*
 * The breakpoints panel: the presenter's BreakpointItems in a list, the breakpoint commands, and
 * presentation models of the breakpoint nodes.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Data;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.Views.BreakpointsView
{
    public interface IBreakpointsView : IView
    {
        ICommands Commands { get; set; }
        IList SelectedItems { get; }
        event SelectionEventHandler SelectionChanged;
        event DefaultActionEventHandler DefaultAction;
    }

    public interface IBreakpointsPresenter : System.IDisposable
    {
        object View { get; }
        object Header { get; }
    }

    public interface IBreakpointPM
    {
        IWorkFlowNode Node { get; set; }
        string Name { get; }
    }

    /// <summary>
    /// Shows a breakpoint by its node's name; the name is null while no node is set.
    /// </summary>
    public class BreakpointPM : IBreakpointPM
    {
        public IWorkFlowNode Node { get; set; }
        public string Name { get { return Node == null ? null : Node.Name; } }
    }

    public class BreakpointsView : UserControl, IBreakpointsView
    {
        /// <summary>
        /// Each item is shown by its Name property, which BreakpointPM supplies.
        /// </summary>
        private readonly ListBox list = new ListBox { DisplayMemberPath = "Name" };

        public BreakpointsView()
        {
            Content = list;
            // The path is resolved against DataContext, so the list fills from the BreakpointItems
            // of whatever Model is set.
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("BreakpointItems"));
            list.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, new SelectionEventArgs(SelectedItems));
            // A double-click passes the list's current selected item, which is null when nothing
            // is selected.
            list.MouseDoubleClick += (s, e) => DefaultAction?.Invoke(this, new DefaultActionEventArgs(list.SelectedItem));
        }

        public event SelectionEventHandler SelectionChanged;
        public event DefaultActionEventHandler DefaultAction;
        public ICommands Commands { get; set; }
        /// <summary>
        /// Returns a new ArrayList copy on each read, so callers can keep or change it without
        /// touching the list's own selection.
        /// </summary>
        public IList SelectedItems { get { return new ArrayList(list.SelectedItems); } }

        /// <summary>
        /// The model is the DataContext that the bindings above read.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
