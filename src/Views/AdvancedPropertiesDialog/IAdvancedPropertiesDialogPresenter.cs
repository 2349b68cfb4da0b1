/*
 * The advanced properties dialog of a step: its inputs, edited with their own undo history.
 */
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesDialog
{
    public interface IAdvancedPropertiesDialogPresenter
    {
        object Owner { get; set; }
        string Title { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        IUndoManager OuterUndo { get; set; }
        IUndoManager InnerUndo { get; set; }
        INodeActionEventArgs DisplayArguments { get; set; }
        bool Show();
    }
}
