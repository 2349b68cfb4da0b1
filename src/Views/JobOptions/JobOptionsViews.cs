/*
 * The job options pages: their views, presenters and the values of the new-job defaults. Each view
 * is a column of rows built in code, each bound to a property of its presenter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.Options;

namespace FendeVel.Unity.Jobs.Views.JobOptions
{
    public interface IJobOptionsView : IView
    {
        event EventHandler Browse;
    }

    public interface IJobOptionsPresenter
    {
        void Save();
    }

    /// <summary>Options page shown as a plain WPF control bound to its Model.</summary>
    public class OptionsView : UserControl, IView
    {
        /// <summary>
        /// Every row goes into this vertical stack in the order it is added, so a derived view's
        /// constructor fixes the page's row order.
        /// </summary>
        private readonly StackPanel rows = new StackPanel { Margin = new Thickness(8) };

        public OptionsView()
        {
            Content = rows;
        }

        /// <summary>
        /// The DataContext, against which every binding path given to the Add methods is resolved.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Binds IsChecked, which WPF binds both ways by default, so a click writes the presenter
        /// property.
        /// </summary>
        protected void AddCheckBox(string text, string path)
        {
            var box = new CheckBox { Content = text, Margin = new Thickness(0, 4, 0, 4) };
            box.SetBinding(ToggleButton.IsCheckedProperty, new Binding(path));
            rows.Children.Add(box);
        }

        /// <summary>
        /// Returns the row so that a Browse button can be added to it. Text is written back on each
        /// keystroke rather than when the box loses focus.
        /// </summary>
        protected DockPanel AddTextBox(string label, string path)
        {
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return AddRow(label, box);
        }

        /// <summary>A drop-down of the values of the property's enum.</summary>
        protected void AddChoice(string label, string path, Type values)
        {
            // Items are the enum's boxed values, shown by member name; the bound property must be
            // of that enum type for the selection to match.
            var box = new ComboBox { ItemsSource = Enum.GetValues(values) };
            box.SetBinding(Selector.SelectedItemProperty, new Binding(path));
            AddRow(label, box);
        }

        /// <summary>
        /// A fixed label width of 160 lines up the editors of all rows. DockPanel fills by default
        /// with its last child, so the editor, added last, takes the rest of the row.
        /// </summary>
        protected DockPanel AddRow(string label, UIElement editor)
        {
            var row = new DockPanel { Margin = new Thickness(0, 4, 0, 4) };
            var text = new TextBlock { Text = label, Width = 160, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(text, Dock.Left);
            row.Children.Add(text);
            row.Children.Add(editor);
            rows.Children.Add(row);
            return row;
        }

        /// <summary>A Browse button at the end of the row; the editor keeps the rest of it.</summary>
        protected void AddBrowseButton(DockPanel row, Action browse)
        {
            // It is inserted at index 1, between label and editor, so label then text box becomes
            // label, button, text box; the button docks right and the text box, still last, fills
            // the gap.
            var button = new Button { Content = "Browse...", Margin = new Thickness(4, 0, 0, 0) };
            // The action runs on every click; the view itself opens no dialog.
            button.Click += (s, e) => browse();
            DockPanel.SetDock(button, Dock.Right);
            row.Children.Insert(1, button);
        }
    }

    public class JobOptionsView : OptionsView, IJobOptionsView
    {
        public JobOptionsView()
        {
            // Each path names a property of the presenter that is set as Model.
            AddCheckBox("Show node notes", "NodeNotes");
            AddCheckBox("Run post-processing code", "RunPostCode");
            AddChoice("Pass-through fields", "MappingType", typeof(MappingTypes));
            // The Browse button only raises this view's Browse event, for the presenter to handle.
            AddBrowseButton(AddTextBox("Run status folder", "RunStatusFolder"), () => Browse?.Invoke(this, EventArgs.Empty));
        }

        public event EventHandler Browse;
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions
{
    /// <summary>
    /// The drop-downs of the new job options page list these members by name, in declared order.
    /// </summary>
    public enum LayoutDirections { LEFT_TO_RIGHT, TOP_TO_BOTTOM }
    public enum NoteColors { YELLOW, BLUE, GREEN, PINK }
    public enum NodeErrors { JOB_SETTING, STOP, CONTINUE }
    public enum BindingErrors { JOB_SETTING, STOP, CONTINUE }

    public interface INewJobOptionsView : IView
    {
    }

    public interface INewJobOptionsPresenter
    {
        void Save();
    }

    public class NewJobOptionsView : OptionsView, INewJobOptionsView
    {
        public NewJobOptionsView()
        {
            AddCheckBox("Show grid", "ShowGrid");
            AddCheckBox("Snap to grid", "SnapToGrid");
            AddChoice("Layout direction", "LayoutDirection", typeof(LayoutDirections));
            AddChoice("Note color", "NoteColor", typeof(NoteColors));
            AddChoice("On node error", "NodeError", typeof(NodeErrors));
            AddChoice("On binding error", "BindingError", typeof(BindingErrors));
        }
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.NodeSpecificOptions
{
    public interface INodeSpecificOptionsPresenter
    {
        void Save();
    }

    /// <summary>The password is handed to the presenter as typed; the presenter keeps it encrypted.</summary>
    public class NodeSpecificOptionsView : OptionsView
    {
        public NodeSpecificOptionsView()
        {
            // Host port and Parallel iterations are plain text boxes too; if a bound property is
            // numeric, text that fails to convert leaves it unchanged.
            AddTextBox("Host name", "HostName");
            AddTextBox("Host port", "HostPort");
            AddTextBox("User", "HostUser");
            var password = new PasswordBox();
            // PasswordBox.Password is not a dependency property and cannot be bound, so each
            // change is pushed to the presenter by hand; Model must already be a
            // NodeSpecificOptionsPresenter when the user types, or the cast or the assignment
            // throws.
            password.PasswordChanged += (s, e) => ((NodeSpecificOptionsPresenter)Model).HostPassword = password.Password;
            AddRow("Password", password);
            AddTextBox("Parallel iterations", "ParallelIterations");
        }
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions
{
    public enum ProviderTypes { GENERATE, FROM_FILE }

    public interface IExternalDataProviderOptionsView : IView
    {
        event EventHandler Browse;
    }

    public interface IExternalDataProviderOptionsPresenter
    {
        void Save();
    }

    public class ExternalDataProviderOptionsView : OptionsView, IExternalDataProviderOptionsView
    {
        public ExternalDataProviderOptionsView()
        {
            AddChoice("Provider", "ProviderType", typeof(ProviderTypes));
            AddTextBox("Rows", "RowsData");
            AddTextBox("Generated text", "GeneratedText");
            // As on the job options page, Browse only raises the event, and the row's text box
            // keeps the path.
            AddBrowseButton(AddTextBox("From file", "FromFileText"), () => Browse?.Invoke(this, EventArgs.Empty));
        }

        public event EventHandler Browse;
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.AdvancedOptions
{
    public interface IKeyValueDialogPresenter
    {
        string Text { get; set; }
        bool Show();
    }
}
