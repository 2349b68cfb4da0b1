/*
 * Grid helpers of the module's views: column layout saved as text ("displayIndex:width" per
 * column, in column order), cell lookup, selection order and edit state.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace FendeVel.Unity.Jobs.Helpers
{
    public static class DataGridHelper
    {
        /// <summary>
        /// Columns are written in collection order, not display order. Two columns, the first shown
        /// second at 120 wide and the second shown first at 80.5, give "1:120;0:80.5". The
        /// invariant culture keeps the decimal point, so DeserializeLayout parses it the same way
        /// in any culture.
        /// </summary>
        public static string SerializeLayout(DataGrid grid)
        {
            return string.Join(";", grid.Columns.Select(c =>
                c.DisplayIndex + ":" + c.ActualWidth.ToString(CultureInfo.InvariantCulture)));
        }

        public static void DeserializeLayout(DataGrid grid, string layout)
        {
            // Null or empty text gives zero entries, which matches only a grid with no columns.
            string[] columns = string.IsNullOrEmpty(layout) ? new string[0] : layout.Split(';');
            // A layout saved for a different number of columns is ignored and the grid keeps its
            // layout. Entries are applied by position, and text without a colon or with a
            // non-number throws.
            if (columns.Length != grid.Columns.Count) return;
            for (int i = 0; i < columns.Length; i++)
            {
                string[] parts = columns[i].Split(':');
                grid.Columns[i].DisplayIndex = int.Parse(parts[0], CultureInfo.InvariantCulture);
                // The restored width is a fixed pixel width taken from the saved ActualWidth.
                grid.Columns[i].Width = new DataGridLength(double.Parse(parts[1], CultureInfo.InvariantCulture));
            }
        }

        public static Microsoft.Windows.Controls.DataGridCell GetCell(DataGrid grid, int row, int column)
        {
            var rowContainer = grid.ItemContainerGenerator.ContainerFromIndex(row) as DataGridRow;
            // Returns null when the row has no generated container, for example a row that is
            // virtualized away.
            if (rowContainer == null) return null;
            var presenter = FindChild<DataGridCellsPresenter>(rowContainer);
            return presenter == null ? null : presenter.ItemContainerGenerator.ContainerFromIndex(column) as Microsoft.Windows.Controls.DataGridCell;
        }

        public static IList<int> GetSortedSelectedIndices(DataGrid grid)
        {
            // Indices are ascending whatever order the rows were selected in: selecting rows 5 and
            // then 2 gives [2, 5].
            return grid.SelectedItems.Cast<object>().Select(i => grid.Items.IndexOf(i)).OrderBy(i => i).ToList();
        }

        public static bool IsEditing(DataGrid grid)
        {
            // Only rows that have a generated container are checked; items without one count as
            // not editing.
            return grid.Items.Cast<object>().Any(i =>
            {
                var row = grid.ItemContainerGenerator.ContainerFromItem(i) as DataGridRow;
                return row != null && row.IsEditing;
            });
        }

        /// <summary>
        /// A depth-first search: each child is tested before its own descendants, the first match
        /// in visual order wins, and null means none was found.
        /// </summary>
        private static T FindChild<T>(System.Windows.DependencyObject parent) where T : System.Windows.DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var found = child as T ?? FindChild<T>(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
