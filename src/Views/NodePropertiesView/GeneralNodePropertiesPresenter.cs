/*
 * Base of the node property panels: it holds the node being edited (Model), lets subclasses act
 * before and after the node changes, and shows a reset region with a message and a reset button.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.BasicProperties;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.Views.NodePropertiesView
{
    /// <summary>
    /// Node property panels derive from this presenter, which tells bound views of changes to the
    /// edited node and to the reset region through PropertyChanged. The constructor keeps the view,
    /// region manager, undo manager and container for subclasses, and hands the presenter to the
    /// view. Setting Model calls PreSetModel while Model still returns the old node, stores the new
    /// node, calls PostSetModel, and only then raises the notice. HandleResetButtonSelected does
    /// nothing unless a subclass overrides it.
    /// </summary>
    public abstract class GeneralNodePropertiesPresenter : INotifyPropertyChanged
    {
        private INode model;
        private bool isResetRegionVisible;
        private string resetMessage;

        protected GeneralNodePropertiesPresenter(IPropertiesView view, IRegionManager mgrRegions, IUndoManager mgrUndo,
            ICommands commands, IMessageBoxService msgService, IUnityContainer container)
        {
            View = view;
            RegionManager = mgrRegions;
            UndoManager = mgrUndo;
            Container = container;
            // This runs in the base constructor, before any subclass constructor body, so the view
            // holds this presenter while subclass fields are still unset.
            view.Model = this;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public IPropertiesView View { get; private set; }
        protected IRegionManager RegionManager { get; private set; }
        protected IUndoManager UndoManager { get; private set; }
        protected IUnityContainer Container { get; private set; }

        public INode Model
        {
            get { return model; }
            set
            {
                PreSetModel();
                model = value;
                PostSetModel();
                // There is no equality check, so assigning the same node again still calls both
                // hooks and raises the notice.
                OnPropertyChanged("Model");
            }
        }

        public bool IsResetRegionVisible
        {
            get { return isResetRegionVisible; }
            // This also raises the notice when the value is unchanged.
            set { isResetRegionVisible = value; OnPropertyChanged("IsResetRegionVisible"); }
        }

        public string ResetMessage
        {
            get { return resetMessage; }
            set { resetMessage = value; OnPropertyChanged("ResetMessage"); }
        }

        protected virtual void PreSetModel() { }

        protected virtual void PostSetModel() { }

        public virtual void HandleResetButtonSelected(object sender, EventArgs e) { }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers this does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
