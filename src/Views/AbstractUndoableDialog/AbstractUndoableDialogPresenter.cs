/*
 * A dialog whose edits collect in their own (inner) undo manager while the job's (outer) one waits.
 * OK hands the inner history to the outer manager as one step; cancel undoes the inner history.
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
            if (OuterUndo != null && InnerUndo != null && InnerUndo.CanUndo) OuterUndo.AddUndoable(new InnerHistory(InnerUndo));
            Close(true);
        }

        protected override void ExecuteCancel()
        {
            while (InnerUndo != null && InnerUndo.CanUndo) InnerUndo.Undo();
            Close(false);
        }

        /// <summary>
        /// The dialog's edits as one step: it counts them by undoing them all and redoing them, and
        /// then undoes or redoes that many. Edits undone in the dialog before OK stay undone.
        /// </summary>
        private class InnerHistory : AbstractUndoable
        {
            private readonly IUndoManager inner;
            private readonly int steps;

            public InnerHistory(IUndoManager inner)
            {
                this.inner = inner;
                for (; inner.CanUndo; steps++) inner.Undo();
                Redo();
            }

            public override void Undo()
            {
                for (int i = 0; i < steps; i++) inner.Undo();
            }

            public override void Redo()
            {
                for (int i = 0; i < steps; i++) inner.Redo();
            }
        }
    }
}
