/*
 * Maps each column of the input table to a source column. Refresh maps the columns whose names
 * match (ignoring case); ClearMappings drops every mapping.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    public class ColumnMappingsPresenter : IColumnMappingsPresenter
    {
        public ColumnMappingsPresenter()
        {
            Mappings = new Dictionary<string, string>();
            UndoManager = new UndoManager();
        }

        public object View { get; set; }
        public ITableNodeParameter InputParameter { get; set; }
        public ITableNodeParameter SourceParameter { get; set; }
        public ITableJobVariable SourceVariable { get; set; }
        public IUndoManager UndoManager { get; set; }
        public IDictionary<string, string> Mappings { get; private set; }

        public void Refresh()
        {
            Mappings.Clear();
            if (InputParameter == null || SourceParameter == null) return;
            foreach (string column in InputParameter.Columns)
            {
                string source = SourceParameter.Columns.FirstOrDefault(c => string.Equals(c, column, System.StringComparison.OrdinalIgnoreCase));
                if (source != null) Mappings[column] = source;
            }
        }

        public void ClearMappings()
        {
            Mappings.Clear();
        }

        public void Dispose()
        {
        }
    }
}
