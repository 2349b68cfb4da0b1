/*
 * A dialog whose edits collect in their own (inner) undo manager while the job's (outer) one waits.
 * OK keeps the edits; cancel undoes the inner history first.
 */
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Undo;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Views.AbstractUndoableDialog
{
    public abstract class AbstractUndoableDialogPresenter : AbstractDialogPresenter
    {
        protected AbstractUndoableDialogPresenter(ICommands commands, IUnityContainer container) : base(container)
        {
            Commands = commands;
        }

        protected ICommands Commands { get; private set; }
        public IUndoManager OuterUndo { get; set; }
        public IUndoManager InnerUndo { get; set; }

        protected override void ExecuteOK()
        {
            Close(true);
        }

        public void ExecuteCancel()
        {
            while (InnerUndo != null && InnerUndo.CanUndo) InnerUndo.Undo();
            Close(false);
        }
    }
}
