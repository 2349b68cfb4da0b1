/*
 * The conflict dialog's content: each dropped field with a pick from the presenter's choices, the
 * pick being that field's resolution.
 */
using FendeVel.Unity.Jobs.Helpers;

namespace FendeVel.Unity.Jobs.Views.ConflictDialog
{
    public class ConflictDialogView : PickListView
    {
        protected override void AddRows()
        {
            var presenter = (ConflictDialogPresenter)Model;
            foreach (IFieldResolution resolution in presenter.Resolutions)
            {
                IFieldResolution row = resolution;
                AddRow(row.FieldName, presenter.Choices, row.Resolution, pick => row.Resolution = (string)pick);
            }
        }
    }
}
