/*
 * Edits a fork-loop node's parallel iteration count, which is held as the string DefaultValue of
 * its BRANCH_COUNT input parameter. ParallelIterations reads and writes that value and logs each
 * change with the undo manager. PreSetModel and PostSetModel detach and attach a handler on the
 * parameter, so value changes made elsewhere refresh the binding. CheckValidity shows the
 * inherited reset region with a message whenever the text is not a non-negative integer.
 */
namespace FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties
{
    using System;
    using Microsoft.Practices.Composite.Regions;
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Undo;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.Views.BasicProperties;
    using FendeVel.Unity.Jobs.Properties;
    using FendeVel.Unity.Jobs.Views.NodePropertiesView;
    using FendeVel.Unity.WorkFlowModel.Objects;
    
    public class ForkLoopPropertiesPresenter
        :
        GeneralNodePropertiesPresenter,
        IForkLoopPropertiesPresenter
    {
        #region Class Members

        private IUndoManager _mgrUndo;
        private IForkLoopIterationsView _viewIterations;

        /// <summary>
        /// Undo record for one change: it holds the parameter and both strings and writes them
        /// straight to DefaultValue, not through ParallelIterations, so undo and redo log no
        /// further entries.
        /// </summary>
        internal class ForkLoopIterationsChangedUndoable : AbstractUndoable
        {
            private IStringNodeParameter param;
            private string newValue;
            private string oldValue;

            public ForkLoopIterationsChangedUndoable(IStringNodeParameter param, string oldValue, string newValue) :
                base(Properties.Resources.UndoStringValueChange, Properties.Resources.RedoStringValueChange)
            {
                this.param = param;
                this.newValue = newValue;
                this.oldValue = oldValue;
            }

            public override void Undo()
            {
                param.DefaultValue = oldValue;
            }

            public override void Redo()
            {
                param.DefaultValue = newValue;
            }
        }

        #endregion

        #region Public Properties
        
        /// <summary>
        /// Requires Model to be set and its BRANCH_COUNT parameter to be an IStringNodeParameter;
        /// otherwise the cast yields null and the access throws.
        /// </summary>
        public string ParallelIterations
        {
            get
            {
                IStringNodeParameter param = Model.GetInputParameter("BRANCH_COUNT") as IStringNodeParameter;
                return param.DefaultValue;
            }

            set
            {
                IStringNodeParameter param = Model.GetInputParameter("BRANCH_COUNT") as IStringNodeParameter;

                // The comparison is on the text, so "05" replacing "5" counts as a change and is
                // recorded.
                if (param.DefaultValue != value)
                {
                    // The old value is read here, before the assignment below, so the record keeps
                    // the value as it was.
                    _mgrUndo.AddUndoable(new ForkLoopIterationsChangedUndoable(
                        param,
                        param.DefaultValue,
                        value));

                    param.DefaultValue = value;

                    OnPropertyChanged("ParallelIterations");
                }
            }
        }

        #endregion

        #region Constructors

        public ForkLoopPropertiesPresenter(
            IPropertiesView view,
            IRegionManager mgrRegions,
            IUndoManager mgrUndo,
            ICommands commands,
            IMessageBoxService msgService,
            IUnityContainer container,
            IForkLoopIterationsView viewIterations)
            : base(view, mgrRegions, mgrUndo, commands, msgService, container)
        {
            // The iterations view is shown in the before-options region and receives this
            // presenter as its Model.
            RegionManager.Regions[RegionNames.JobNodeBeforeOptions].Add(viewIterations);
            RegionManager.Regions[RegionNames.JobNodeBeforeOptions].Activate(viewIterations);

            _mgrUndo = mgrUndo;
            this._viewIterations = viewIterations;
            this._viewIterations.Model = this;
        }

        #endregion


        #region Methods
        
        /// <summary>
        /// Undoes the subscription made in PostSetModel; removing a handler that was never added
        /// does nothing.
        /// </summary>
        protected override void PreSetModel()
        {
            base.PreSetModel();

            if (Model != null)
            {
                Model.GetInputParameter("BRANCH_COUNT").NodeParameterChange -= new NodeParameterChangeHandler(HandleInputParameterChanged);
            }
        }

        protected override void PostSetModel()
        {
            base.PostSetModel();

            if (Model != null)
            {
                Model.GetInputParameter("BRANCH_COUNT").NodeParameterChange += new NodeParameterChangeHandler(HandleInputParameterChanged);
            }

            // Runs even when Model is null, in which case CheckValidity returns at once.
            CheckValidity();
        }

        /// <summary>
        /// Restores the count from the application setting ParallelIteratorIterations and hides the
        /// reset region directly; this change is not added to the undo manager.
        /// </summary>
        public override void HandleResetButtonSelected(object sender, EventArgs e)
        {
            NodeStringParameter param = Model.GetInputParameter("BRANCH_COUNT") as NodeStringParameter;
            param.DefaultValue = Properties.Settings.Default.ParallelIteratorIterations.ToString();

            SetResetRegion(false, "");
        }

        private void HandleInputParameterChanged(object sender, NodeParameterEventArgs eventArgs)
        {
            if (eventArgs.PropertyChanged != NodeParameterEvents.VALUE_CHANGED)
            {
                return;
            }

            NodeStringParameter param = sender as NodeStringParameter;

            // The sender must be the string parameter named BRANCH_COUNT; events from other
            // parameters or of other types are skipped.
            if (param != null &&
                param.Name == "BRANCH_COUNT")
            {
                OnPropertyChanged("ParallelIterations");
                CheckValidity();
            }
        }

        private void CheckValidity()
        {
            if (Model == null)
            {
                return;
            }

            NodeStringParameter param = Model.GetInputParameter("BRANCH_COUNT") as NodeStringParameter;
            string strValue = param.DefaultValue;

            int value = 0;
            bool ok = int.TryParse(strValue, out value);

            // Rejects text that int.TryParse cannot read and any negative value, while zero
            // passes. For example, "4" and " 4 " hide the region, while "-1", "abc", an empty
            // string or "3000000000", which overflows int, show the message.
            if (!ok ||
                value < 0)
            {
                SetResetRegion(true, String.Format("The value for number of iterations is invalid:  {0}", strValue));
            }
            else
            {
                SetResetRegion(false, "");
            }
        }

        private void SetResetRegion(bool isVisible, string message)
        {
            IsResetRegionVisible = isVisible;
            ResetMessage = message;
        }

        #endregion
    }
}
