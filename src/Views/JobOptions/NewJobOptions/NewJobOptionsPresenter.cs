/*
 * Holds the editable defaults for new jobs: grid display and snapping, layout direction, note
 * colour, and the node-error and binding-error choices. The constructor copies each value from the
 * application settings into a field through its property. Save writes all six back and persists
 * them, so until Save runs, edits stay in this presenter only. Each property raises
 * PropertyChanged only when its value actually changes.
 */
namespace FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions
{
    using System.Windows;
    using Microsoft.Practices.Unity;
    using FendeVel.Unity.Common.Views.Options;

    public class NewJobOptionsPresenter 
        : 
        AbstractOptionsPresenter,
        INewJobOptionsPresenter
    {
        #region Class members

        /// <summary>
        /// The same object as the inherited View, kept typed so the constructor can set its Model.
        /// </summary>
        private INewJobOptionsView _optionsView;

        private bool _showGrid;
        private bool _snapToGrid;
        private LayoutDirections _layoutDirection;
        private NoteColors _noteColor;
        private NodeErrors _nodeError;
        private BindingErrors _bindingError;


        #endregion


        #region Constructors
        public NewJobOptionsPresenter(IUnityContainer container, INewJobOptionsView view)
        {
            this.View = view;
            this.Name = "New job defaults";
            this.ParentName = "Job";
            _optionsView = view;
            // The view gets its Model before the settings are loaded, so change notifications from
            // the setters below come after the view has its model.
            _optionsView.Model = this;

            // Loading goes through the setters, which compare against the field defaults. A
            // setting of false, or the enum's default value, therefore raises no PropertyChanged,
            // though the fields still end up equal to the settings.
            ShowGrid = Properties.Settings.Default.ShowGrid;
            SnapToGrid = Properties.Settings.Default.SnapToGrid;
            LayoutDirection = Properties.Settings.Default.LayoutDirection;
            NoteColor = Properties.Settings.Default.NoteColor;
            NodeError = Properties.Settings.Default.NodeError;
            BindingError = Properties.Settings.Default.BindingError;
        }

        #endregion

        #region IOptionsPanelPresenter Implementation

        /// <summary>
        /// Copies every property into Settings.Default and then calls Save, which persists the
        /// settings; without that last call the new values would live only in memory for this run.
        /// </summary>
        public override void Save()
        {
            Properties.Settings.Default.ShowGrid = ShowGrid;
            Properties.Settings.Default.SnapToGrid = SnapToGrid;
            Properties.Settings.Default.LayoutDirection = LayoutDirection;
            Properties.Settings.Default.NoteColor = NoteColor;
            Properties.Settings.Default.NodeError = NodeError;
            Properties.Settings.Default.BindingError = BindingError;
            Properties.Settings.Default.Save();
        }

        #endregion

        #region Properties

        public bool ShowGrid
        {
            get
            {
                return _showGrid;
            }

            set
            {
                // The guard skips both the store and the notification when the value is unchanged;
                // the other five properties follow the same pattern.
                if (_showGrid != value)
                {
                    _showGrid = value;
                    OnPropertyChanged("ShowGrid");
                }
            }
        }

        public bool SnapToGrid
        {
            get
            {
                return _snapToGrid;
            }

            set
            {
                if (_snapToGrid != value)
                {
                    _snapToGrid = value;
                    OnPropertyChanged("SnapToGrid");
                }
            }
        }
        public LayoutDirections LayoutDirection
        {
            get
            {
                return _layoutDirection;
            }

            set
            {
                if (_layoutDirection != value)
                {
                    _layoutDirection = value;
                    OnPropertyChanged("LayoutDirection");
                }
            }
        }

        public NoteColors NoteColor
        {
            get
            {
                return _noteColor;
            }

            set
            {
                if (_noteColor != value)
                {
                    _noteColor = value;
                    OnPropertyChanged("NoteColor");
                }
            }
        }
        public NodeErrors NodeError
        {
            get
            {
                return _nodeError;
            }

            set
            {
                if (_nodeError != value)
                {
                    _nodeError = value;
                    OnPropertyChanged("NodeError");
                }
            }
        }
        /// <summary>
        /// Like the other properties, a new value is kept here only and reaches the settings when
        /// Save runs.
        /// </summary>
        public BindingErrors BindingError
        {
            get
            {
                return _bindingError;
            }

            set
            {
                if (_bindingError != value)
                {
                    _bindingError = value;
                    OnPropertyChanged("BindingError");
                }
            }
        }
        #endregion
    }
}
