/*
 * The column mappings page's content: each column of the input table with a pick from the source
 * table's columns, the pick being that column's mapping.
 */
using FendeVel.Unity.Jobs.Helpers;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    public class ColumnMappingsView : PickListView, IColumnMappingsView
    {
        protected override void AddRows()
        {
            var presenter = (IColumnMappingsPresenter)Model;
            if (presenter.InputParameter == null) return;
            foreach (string inputColumn in presenter.InputParameter.Columns)
            {
                string column = inputColumn, mapped;
                presenter.Mappings.TryGetValue(column, out mapped);
                AddRow(column, presenter.SourceParameter == null ? null : presenter.SourceParameter.Columns, mapped, pick =>
                {
                    if (pick == null) presenter.Mappings.Remove(column);
                    else presenter.Mappings[column] = (string)pick;
                });
            }
        }
    }
}
