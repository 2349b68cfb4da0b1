// Stand-in for the host studio's common library (FendeVel.Unity.Common.*, FendeVel.Framework.*):
// only the members Unity.Jobs calls, with working bodies. WPF-typed values are kept in object fields
// so that the classes load where WPF does not run (Mono); only the members naming WPF need it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;

namespace FendeVel.Unity.Common
{
    public class SelectionEventArgs : EventArgs
    {
        public SelectionEventArgs(IList selectedItems) { SelectedItems = selectedItems; }
        public IList SelectedItems { get; private set; }
    }

    public delegate void SelectionEventHandler(object src, SelectionEventArgs e);

    public class DefaultActionEventArgs : EventArgs
    {
        public DefaultActionEventArgs(object item) { Item = item; }
        public object Item { get; private set; }
    }

    public delegate void DefaultActionEventHandler(object src, DefaultActionEventArgs e);

    public static class RegionNames
    {
        public const string JobNodeBeforeOptions = "JobNodeBeforeOptions";
    }

    /// <summary>Base of the host's presentation models: the change notice.</summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace FendeVel.Unity.Common.Miscellaneous
{
    public static class CollectionExtensions
    {
        public static void AddAll<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items) collection.Add(item);
        }
    }

    public static class WindowHelper
    {
        public static System.Windows.Window GetParentWindow(object visual)
        {
            var dependencyObject = visual as System.Windows.DependencyObject;
            return dependencyObject == null ? null : System.Windows.Window.GetWindow(dependencyObject);
        }
    }

    /// <summary>The host's help-file table for data-flow steps; a type not in it keeps its own file.</summary>
    public static class DataFlowNodeHelpDictionary
    {
        private static readonly Dictionary<string, string> files = new Dictionary<string, string>();
        public static bool HasHelpFileInDictionary(string type) { return type != null && files.ContainsKey(type); }
        public static string GetHelpFile(string type) { return files[type]; }
    }
}

namespace FendeVel.Framework.Utilities
{
    /// <summary>Shows the wait cursor while it lives.</summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly object previous;

        public WaitCursor()
        {
            previous = System.Windows.Input.Mouse.OverrideCursor;
            System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
        }

        public void Dispose()
        {
            System.Windows.Input.Mouse.OverrideCursor = (System.Windows.Input.Cursor)previous;
        }
    }
}

namespace FendeVel.Unity.Common.Undo
{
    public interface IUndoable
    {
        string UndoText { get; }
        string RedoText { get; }
        void Undo();
        void Redo();
        void Die();
    }

    public abstract class AbstractUndoable : IUndoable
    {
        protected AbstractUndoable() : this("Undo", "Redo") { }

        protected AbstractUndoable(string undoText, string redoText)
        {
            UndoText = undoText;
            RedoText = redoText;
        }

        public string UndoText { get; private set; }
        public string RedoText { get; private set; }
        public abstract void Undo();
        public abstract void Redo();
        public virtual void Die() { }
    }

    /// <summary>
    /// Undoables added to the undo manager after this one, until End is called, become its parts;
    /// undo runs them backwards and redo forwards.
    /// </summary>
    public class CompoundUndoable : AbstractUndoable
    {
        private readonly List<IUndoable> parts = new List<IUndoable>();

        public CompoundUndoable(string undoText, string redoText) : base(undoText, redoText) { IsOpen = true; }

        public bool IsOpen { get; private set; }
        public IList<IUndoable> Parts { get { return parts.AsReadOnly(); } }

        internal void AddPart(IUndoable part) { parts.Add(part); }

        public void End() { IsOpen = false; }

        public override void Undo()
        {
            for (int i = parts.Count - 1; i >= 0; i--) parts[i].Undo();
        }

        public override void Redo()
        {
            foreach (IUndoable part in parts) part.Redo();
        }

        public override void Die()
        {
            foreach (IUndoable part in parts) part.Die();
        }
    }

    public interface IUndoManager
    {
        bool CanUndo { get; }
        bool CanRedo { get; }
        void AddUndoable(IUndoable undoable);
        void Undo();
        void Redo();
        void Clear();
    }

    public class UndoManager : IUndoManager
    {
        private readonly Stack<IUndoable> undo = new Stack<IUndoable>();
        private readonly Stack<IUndoable> redo = new Stack<IUndoable>();

        public bool CanUndo { get { return undo.Count > 0; } }
        public bool CanRedo { get { return redo.Count > 0; } }

        public void AddUndoable(IUndoable undoable)
        {
            var open = undo.Count > 0 ? undo.Peek() as CompoundUndoable : null;
            if (open != null && open.IsOpen && open != undoable) open.AddPart(undoable);
            else undo.Push(undoable);
            foreach (IUndoable dead in redo) dead.Die();
            redo.Clear();
        }

        public void Undo()
        {
            IUndoable u = undo.Pop();
            u.Undo();
            redo.Push(u);
        }

        public void Redo()
        {
            IUndoable u = redo.Pop();
            u.Redo();
            undo.Push(u);
        }

        public void Clear()
        {
            foreach (IUndoable dead in undo) dead.Die();
            foreach (IUndoable dead in redo) dead.Die();
            undo.Clear();
            redo.Clear();
        }
    }
}

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>A command that runs an action; IsActive says whether it may run.</summary>
    public class DelegateCommand2 : ICommand
    {
        private readonly Action action;
        private bool isActive;

        public DelegateCommand2(Action action, bool isActive)
        {
            this.action = action;
            this.isActive = isActive;
        }

        public event EventHandler CanExecuteChanged;

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive == value) return;
                isActive = value;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter) { return isActive; }
        public void Execute(object parameter) { if (isActive) action(); }
    }

    /// <summary>A menu or toolbar command that runs the commands registered with it.</summary>
    public class CompoundCommand : ICommand
    {
        private readonly List<ICommand> registered = new List<ICommand>();
        private readonly object icon;

        public CompoundCommand() { }

        public CompoundCommand(string text, System.Windows.Media.ImageSource icon, bool isCheckable, bool isChecked)
        {
            Text = text;
            this.icon = icon;
            IsCheckable = isCheckable;
            IsChecked = isChecked;
        }

        public string Text { get; private set; }
        public System.Windows.Media.ImageSource Icon { get { return (System.Windows.Media.ImageSource)icon; } }
        public bool IsCheckable { get; private set; }
        public bool IsChecked { get; set; }
        public IList<ICommand> RegisteredCommands { get { return registered.AsReadOnly(); } }
        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            registered.Add(command);
            command.CanExecuteChanged += Relay;
        }

        public void UnregisterCommand(ICommand command)
        {
            registered.Remove(command);
            command.CanExecuteChanged -= Relay;
        }

        private void Relay(object sender, EventArgs e) { CanExecuteChanged?.Invoke(this, e); }

        public bool CanExecute(object parameter)
        {
            return registered.Count > 0 && registered.TrueForAll(c => c.CanExecute(parameter));
        }

        public void Execute(object parameter)
        {
            foreach (ICommand c in registered.ToArray()) c.Execute(parameter);
        }
    }

    public interface ICommands
    {
        CompoundCommand DeleteBreakpoint { get; }
        CompoundCommand DeleteAllBreakpoints { get; }
        CompoundCommand FindInFlow { get; }
    }

    public class Commands : ICommands
    {
        public Commands()
        {
            DeleteBreakpoint = new CompoundCommand();
            DeleteAllBreakpoints = new CompoundCommand();
            FindInFlow = new CompoundCommand();
        }

        public CompoundCommand DeleteBreakpoint { get; private set; }
        public CompoundCommand DeleteAllBreakpoints { get; private set; }
        public CompoundCommand FindInFlow { get; private set; }
    }

    /// <summary>A command with text, icon and tool tip for menus; runs while enabled.</summary>
    public class VisualCommand : ICommand
    {
        private readonly Action action;
        private readonly object icon;

        public VisualCommand(Action action, string text) { this.action = action; Text = text; }

        public VisualCommand(Action action, string text, System.Windows.Media.ImageSource icon, string toolTip)
            : this(action, text)
        {
            this.icon = icon;
            ToolTip = toolTip;
        }

        public string Text { get; private set; }
        public string ToolTip { get; private set; }
        public System.Windows.Media.ImageSource Icon { get { return (System.Windows.Media.ImageSource)icon; } }
        public event EventHandler CanExecuteChanged;
        private bool isEnabled;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanExecute(object parameter) { return IsEnabled; }
        public void Execute(object parameter) { if (IsEnabled) action(); }
    }

    /// <summary>A command that hands its parameter to an action.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> action;
        public DelegateCommand(Action<object> action) { this.action = action; }
        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) { return true; }
        public void Execute(object parameter) { action(parameter); }
    }
}
