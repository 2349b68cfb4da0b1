/*
 * The log row details dialog: its presenter interface and its content control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Views.LogView
{
    public interface ILogRowDetailsDialogPresenter
    {
        IRunWorkFlowObjectPM RunNode { get; set; }
        bool Show();
    }

    /// <summary>
    /// The run node's name, then its input tables, output tables and variables, each list with a
    /// View button that runs the presenter's command on the selected item.
    /// </summary>
    public class LogRowDetailsView : UserControl, IView
    {
        public LogRowDetailsView()
        {
            // Every binding path starts at the DataContext, so the Model must expose RunNode and
            // the three view commands.
            var panel = new StackPanel { Margin = new Thickness(8) };
            var name = new TextBlock { FontWeight = FontWeights.Bold };
            name.SetBinding(TextBlock.TextProperty, new Binding("RunNode.Name"));
            panel.Children.Add(name);
            AddList(panel, "Input tables", "RunNode.InputParameters", "ViewTableInputs");
            AddList(panel, "Output tables", "RunNode.OutputParameters", "ViewTableOutputs");
            AddList(panel, "Variables", "RunNode.Variables", "ViewVariableValue");
            Content = panel;
        }

        private static void AddList(Panel panel, string header, string items, string command)
        {
            // MaxHeight keeps a long list to 160 units, so it scrolls instead of pushing the other
            // groups off the dialog.
            var list = new ListBox { DisplayMemberPath = "Name", MaxHeight = 160 };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(items));
            var view = new Button { Content = "View", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 4, 0, 0) };
            // Bound by name on the DataContext; if the model lacks that property, the binding
            // resolves to nothing and the button does nothing.
            view.SetBinding(ButtonBase.CommandProperty, new Binding(command));
            // The command parameter follows the list's selection, so View acts on the selected
            // item and gets null when none is selected.
            view.SetBinding(ButtonBase.CommandParameterProperty, new Binding("SelectedItem") { Source = list });
            // Docked at the bottom and added before the list, which as the panel's last child
            // fills the rest.
            DockPanel.SetDock(view, Dock.Bottom);
            panel.Children.Add(new GroupBox { Header = header, Content = new DockPanel { Children = { view, list } } });
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
