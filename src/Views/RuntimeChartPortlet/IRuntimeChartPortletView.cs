/*
 * The run-time chart portlet: node timings, the pie chart view with its breadcrumb trail.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.Jobs.Views.RuntimeChartPortlet
{
    public interface INodeInfo
    {
        bool IsRootJob { get; set; }
        string NodeName { get; set; }
        string NodeType { get; set; }
        string NodeInfoDisplayType { get; set; }
        string ContainedIn { get; set; }
        System.Windows.Media.ImageSource NodeInfoIcon16 { get; set; }
        System.Windows.Media.ImageSource NodeInfoIcon24 { get; set; }
        bool IsExploded { get; set; }
        double Duration { get; set; }
    }

    public interface IRuntimeChartPortletPresenter : IPortletPresenter
    {
    }

    public interface IRuntimeChartPortletView : IView
    {
        ObservableCollection<INodeInfo> BreadCrumbList { get; set; }
        Chart DataChart { get; }
        event DefaultActionEventHandler SliceSelected;
        event DefaultActionEventHandler BreadCrumbSelected;
    }

    /// <summary>
    /// The crumbs above the chart; clicking a slice raises SliceSelected with the slice's node name,
    /// clicking a crumb raises BreadCrumbSelected with its node.
    /// </summary>
    public class RuntimeChartPortletView : UserControl, IRuntimeChartPortletView
    {
        private readonly ItemsControl crumbs = new ItemsControl();
        private ObservableCollection<INodeInfo> breadCrumbList;

        public RuntimeChartPortletView()
        {
            DataChart = new Chart();
            // Hit-testing the click position means only clicks on a data point raise
            // SliceSelected, and clicks on labels, the legend or empty chart area are ignored.
            DataChart.MouseClick += (s, e) =>
            {
                // The event carries the point's LabelToolTip, so whatever fills the chart must put
                // the node name there for listeners to find the node.
                var hit = DataChart.HitTest(e.X, e.Y);
                if (hit.ChartElementType == ChartElementType.DataPoint)
                    SliceSelected?.Invoke(this, new DefaultActionEventArgs(((DataPoint)hit.Object).LabelToolTip));
            };
            // One handler on the ItemsControl catches the routed click of every crumb button. The
            // item sent is the DataContext of the clicked element, which for a generated button is
            // its INodeInfo.
            crumbs.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new System.Windows.RoutedEventHandler((s, e) =>
                BreadCrumbSelected?.Invoke(this, new DefaultActionEventArgs(((System.Windows.FrameworkElement)e.OriginalSource).DataContext))));
            // The template is parsed from XAML at run time, and it turns each crumb into a button
            // labelled with its NodeName.
            crumbs.ItemTemplate = (System.Windows.DataTemplate)System.Windows.Markup.XamlReader.Parse(
                "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'><Button Content='{Binding NodeName}'/></DataTemplate>");
            var panel = new DockPanel();
            DockPanel.SetDock(crumbs, Dock.Top);
            panel.Children.Add(crumbs);
            // The chart is the last child, so it fills the space below the crumbs, and
            // WindowsFormsHost embeds the WinForms chart in the WPF panel.
            panel.Children.Add(new WindowsFormsHost { Child = DataChart });
            Content = panel;
        }

        public event DefaultActionEventHandler SliceSelected;
        public event DefaultActionEventHandler BreadCrumbSelected;
        public Chart DataChart { get; private set; }

        public ObservableCollection<INodeInfo> BreadCrumbList
        {
            get { return breadCrumbList; }
            set
            {
                breadCrumbList = value;
                // Because ItemsSource is the collection itself, later adds and removes show at
                // once, and assigning null clears the crumbs.
                crumbs.ItemsSource = value;
            }
        }

        public object Model
        {
            // Model is only the DataContext, and the crumbs take their items from BreadCrumbList,
            // not from it.
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
