/*
 * Maps each column of the input table to a source column. Refresh maps the columns whose names
 * match (ignoring case); ClearMappings drops every mapping. The view is told after either.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable
{
    public class ColumnMappingsPresenter : NotifyPropertyChangedBase, IColumnMappingsPresenter
    {
        /// <summary>
        /// Makes this presenter the view's model as soon as the view is supplied, so the view can
        /// read the input table, the source table and the mappings from it.
        /// </summary>
        public ColumnMappingsPresenter(IColumnMappingsView view)
        {
            Mappings = new Dictionary<string, string>();
            // Starts with an undo manager of its own, which the setter can replace.
            UndoManager = new UndoManager();
            View = view;
            view.Model = this;
        }

        public object View { get; private set; }
        public ITableNodeParameter InputParameter { get; set; }
        public ITableNodeParameter SourceParameter { get; set; }
        public ITableJobVariable SourceVariable { get; set; }
        public IUndoManager UndoManager { get; set; }
        /// <summary>
        /// The same dictionary is kept for the presenter's whole life and is only ever cleared, so
        /// anything holding it sees the refreshed or cleared contents.
        /// </summary>
        public IDictionary<string, string> Mappings { get; private set; }

        /// <summary>
        /// Rebuilds the mappings from scratch, so any earlier pick is lost. Each input column maps
        /// to the first source column equal to it ignoring case: input columns Id and Name against
        /// source columns NAME and Code give only Name to NAME. With either table missing the
        /// mappings stay empty, and the change is raised either way.
        /// </summary>
        public void Refresh()
        {
            Mappings.Clear();
            if (InputParameter != null && SourceParameter != null)
            {
                foreach (string column in InputParameter.Columns)
                {
                    string source = SourceParameter.Columns.FirstOrDefault(c => string.Equals(c, column, System.StringComparison.OrdinalIgnoreCase));
                    if (source != null) Mappings[column] = source;
                }
            }
            OnPropertyChanged("Mappings");
        }

        public void ClearMappings()
        {
            Mappings.Clear();
            OnPropertyChanged("Mappings");
        }

        public void Dispose()
        {
        }
    }
}
