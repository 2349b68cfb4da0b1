// Stand-in for the WPF Toolkit's DataGrid (Microsoft.Windows.Controls), which no registry here serves.
// It sits on WPF's own DataGrid and re-raises the edit events with the toolkit's argument types.
using System;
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
        public new event EventHandler<DataGridBeginningEditEventArgs> BeginningEdit;
        public new event EventHandler<DataGridCellEditEndingEventArgs> CellEditEnding;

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
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }
    public class DataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn { }
}

namespace Microsoft.Windows.Controls.Primitives
{
    public class DataGridColumnHeader : System.Windows.Controls.Primitives.DataGridColumnHeader { }
}
