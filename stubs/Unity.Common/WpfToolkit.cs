// Stand-in for the WPF Toolkit's DataGrid (Microsoft.Windows.Controls), which no registry here serves.
// It sits on WPF's own DataGrid, re-raises the edit events with the toolkit's argument types, and
// through plain templates of the grid and its rows makes the toolkit's own cells and column headers.
using System;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public enum DataGridEditAction { Cancel, Commit }

    public class DataGridBeginningEditEventArgs : System.Windows.Controls.DataGridBeginningEditEventArgs
    {
        public DataGridBeginningEditEventArgs(System.Windows.Controls.DataGridBeginningEditEventArgs e)
            : base(e.Column, e.Row, e.EditingEventArgs) { }
    }

    public class DataGridCellEditEndingEventArgs : System.Windows.Controls.DataGridCellEditEndingEventArgs
    {
        public DataGridCellEditEndingEventArgs(System.Windows.Controls.DataGridCellEditEndingEventArgs e)
            : base(e.Column, e.Row, e.EditingElement, e.EditAction) { }

        public new DataGridEditAction EditAction
        {
            get { return (DataGridEditAction)base.EditAction; }
        }
    }

    public class DataGrid : System.Windows.Controls.DataGrid
    {
        private const string Xmlns = " xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'"
            + " xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'"
            + " xmlns:t='clr-namespace:Microsoft.Windows.Controls;assembly=Unity.Common'"
            + " xmlns:tp='clr-namespace:Microsoft.Windows.Controls.Primitives;assembly=Unity.Common'";

        private static System.Windows.Controls.ControlTemplate gridTemplate, rowTemplate;

        public DataGrid()
        {
            // The grid template has no select-all button and no row-header column, both of which
            // the toolkit's own grid template has.
            Template = gridTemplate ?? (gridTemplate = (System.Windows.Controls.ControlTemplate)XamlReader.Parse(
                "<ControlTemplate TargetType='DataGrid'" + Xmlns + ">"
                + "<Border Background='{TemplateBinding Background}' BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}'>"
                + "<ScrollViewer x:Name='DG_ScrollViewer' Focusable='False'><ScrollViewer.Template><ControlTemplate TargetType='ScrollViewer'><Grid>"
                + "<Grid.RowDefinitions><RowDefinition Height='Auto'/><RowDefinition Height='*'/><RowDefinition Height='Auto'/></Grid.RowDefinitions>"
                + "<Grid.ColumnDefinitions><ColumnDefinition Width='*'/><ColumnDefinition Width='Auto'/></Grid.ColumnDefinitions>"
                + "<tp:DataGridColumnHeadersPresenter x:Name='PART_ColumnHeadersPresenter'/>"
                + "<ScrollContentPresenter x:Name='PART_ScrollContentPresenter' Grid.Row='1' CanContentScroll='{TemplateBinding CanContentScroll}'/>"
                + "<ScrollBar x:Name='PART_VerticalScrollBar' Grid.Row='1' Grid.Column='1' Orientation='Vertical' Maximum='{TemplateBinding ScrollableHeight}'"
                + " ViewportSize='{TemplateBinding ViewportHeight}' Value='{Binding VerticalOffset, Mode=OneWay, RelativeSource={RelativeSource TemplatedParent}}'"
                + " Visibility='{TemplateBinding ComputedVerticalScrollBarVisibility}'/>"
                + "<ScrollBar x:Name='PART_HorizontalScrollBar' Grid.Row='2' Orientation='Horizontal' Maximum='{TemplateBinding ScrollableWidth}'"
                + " ViewportSize='{TemplateBinding ViewportWidth}' Value='{Binding HorizontalOffset, Mode=OneWay, RelativeSource={RelativeSource TemplatedParent}}'"
                + " Visibility='{TemplateBinding ComputedHorizontalScrollBarVisibility}'/>"
                + "</Grid></ControlTemplate></ScrollViewer.Template><ItemsPresenter/></ScrollViewer></Border></ControlTemplate>"));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            // The row template holds only the cells presenter: no row header and no row-details
            // presenter, unlike the toolkit's row template.
            return new System.Windows.Controls.DataGridRow
            {
                Template = rowTemplate ?? (rowTemplate = (System.Windows.Controls.ControlTemplate)XamlReader.Parse(
                    "<ControlTemplate TargetType='DataGridRow'" + Xmlns + ">"
                    + "<Border Background='{TemplateBinding Background}' BorderBrush='{TemplateBinding BorderBrush}' BorderThickness='{TemplateBinding BorderThickness}'>"
                    + "<t:DataGridCellsPresenter ItemsPanel='{TemplateBinding ItemsPanel}'/></Border></ControlTemplate>"))
            };
        }

        public new event EventHandler<DataGridBeginningEditEventArgs> BeginningEdit;
        public new event EventHandler<DataGridCellEditEndingEventArgs> CellEditEnding;

        /// <summary>
        /// Handlers on WPF's BeginningEdit and CellEditEnding still fire, before these toolkit
        /// events; the toolkit's grid has one event of each, and a cancel from either set of
        /// handlers cancels the edit here.
        /// </summary>
        protected override void OnBeginningEdit(System.Windows.Controls.DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            var args = new DataGridBeginningEditEventArgs(e);
            BeginningEdit?.Invoke(this, args);
            e.Cancel = e.Cancel || args.Cancel;
        }

        protected override void OnCellEditEnding(System.Windows.Controls.DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            var args = new DataGridCellEditEndingEventArgs(e);
            CellEditEnding?.Invoke(this, args);
            e.Cancel = e.Cancel || args.Cancel;
        }
    }

    public class DataGridCell : System.Windows.Controls.DataGridCell { }

    /// <summary>A row's cells, as the toolkit's own cell type.</summary>
    public class DataGridCellsPresenter : System.Windows.Controls.Primitives.DataGridCellsPresenter
    {
        protected override DependencyObject GetContainerForItemOverride() { return new DataGridCell(); }
    }
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }
    public class DataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn { }
}

namespace Microsoft.Windows.Controls.Primitives
{
    public class DataGridColumnHeader : System.Windows.Controls.Primitives.DataGridColumnHeader { }

    /// <summary>The grid's column headers, as the toolkit's own header type.</summary>
    public class DataGridColumnHeadersPresenter : System.Windows.Controls.Primitives.DataGridColumnHeadersPresenter
    {
        protected override DependencyObject GetContainerForItemOverride() { return new DataGridColumnHeader(); }
    }
}
