/*
 * Backs the Job options page. The constructor loads node notes and post-run code from this
 * project's settings, the run-status folder from the common settings, and the pass-through mode
 * from the ARCHITECT user setting. Save writes all four back. The view's Browse event lets the
 * user pick the run-status folder in a folder dialog. Each property raises a change notice only
 * when its value really changes, so the bound view gets no repeat events.
 */
using System;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;

using FendeVel.Unity.Common.Views.Options;

using FendeVel.Unity.DotNetCurVer;

using Microsoft.Practices.Unity;

using Lang = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.Views.JobOptions
{
    public class JobOptionsPresenter : AbstractOptionsPresenter, IJobOptionsPresenter
    {
		#region Constructors

        public JobOptionsPresenter( IUnityContainer container, IJobOptionsView view, IRunStatusManagerService runManager )
		{ 
			Name = "Job";
		    View = view;

			_optionsView    = view;
			// The view binds to this presenter as its model.
			_optionsView.Model = this;

			_runManagerSvc = runManager;

			NodeNotes = Properties.Settings.Default.NodeNotes;

			RunPostCode = Properties.Settings.Default.RunPostCode;

			RunStatusFolder = Common.Properties.Settings.Default.RunStatusFolder;

			view.Browse += HandleBrowse;

			LoadConfigOptions();
		}

		#endregion Constructors

		#region Public Methods

		private void HandleBrowse( object sender, EventArgs e )
		{
			System.Windows.Forms.FolderBrowserDialog dlgBrowse = new System.Windows.Forms.FolderBrowserDialog( );

			dlgBrowse.ShowNewFolderButton = true;
			// The dialog opens on the current folder.
			dlgBrowse.SelectedPath   = RunStatusFolder;

			// Cancelling or closing the dialog leaves RunStatusFolder unchanged.
			if( dlgBrowse.ShowDialog( ) == System.Windows.Forms.DialogResult.OK )
			{
				RunStatusFolder = dlgBrowse.SelectedPath;
			}
			dlgBrowse.Dispose( );
		}

		private void LoadConfigOptions()
		{		
			string value = DFCurVer.ReadUserSettings( JobOptionsConstants.ARCHITECT, JobOptionsConstants.AUTOPASSTHRU );
			
			// A missing or empty setting falls back to target mode, which Save writes back as code
			// 0.
			if( (value == null) || (value.Length == 0) )
			{
				MappingType = MappingTypes.TARGET;
				return;
			}
			if( value.Equals( JobOptionsConstants.AUTOPASSTHRU_ALL ) )
			{
				MappingType = MappingTypes.ALL;
				return;
			}
			else if( value.Equals( JobOptionsConstants.AUTOPASSTHRU_SOURCEANDTARGET ) )
			{
				MappingType = MappingTypes.SOURCEANDTARGET;
				return;
			}
			else if( value.Equals( JobOptionsConstants.AUTOPASSTHRU_NONE ) )
			{
				MappingType = MappingTypes.NONE;
				return;
			}
			else
			{
				// Any other code, "0" included, also means target, so an unknown stored value
				// reads back as target.
				MappingType = MappingTypes.TARGET;
				return;
			}
		}

		#endregion Public Methods

		#region Public Properties

        public override void Save()
        {
			Properties.Settings.Default.NodeNotes = NodeNotes;
			Properties.Settings.Default.RunPostCode = RunPostCode;
			Common.Properties.Settings.Default.RunStatusFolder = RunStatusFolder;

			if( MappingType == MappingTypes.ALL )
			{
				DFCurVer.WriteUserSetting( JobOptionsConstants.ARCHITECT, JobOptionsConstants.AUTOPASSTHRU, JobOptionsConstants.AUTOPASSTHRU_ALL );
			}
			else if( MappingType == MappingTypes.SOURCEANDTARGET )
			{
				DFCurVer.WriteUserSetting( JobOptionsConstants.ARCHITECT, JobOptionsConstants.AUTOPASSTHRU, JobOptionsConstants.AUTOPASSTHRU_SOURCEANDTARGET );
			}
			else if( MappingType == MappingTypes.NONE )
			{
				DFCurVer.WriteUserSetting( JobOptionsConstants.ARCHITECT, JobOptionsConstants.AUTOPASSTHRU, JobOptionsConstants.AUTOPASSTHRU_NONE );
			}
			else
			{
				// TARGET, and any MappingType not matched above, is written as code 0.
				DFCurVer.WriteUserSetting( JobOptionsConstants.ARCHITECT, JobOptionsConstants.AUTOPASSTHRU, JobOptionsConstants.AUTOPASSTHRU_TARGET );
			}

			// Both settings stores are saved because the run-status folder lives in the common
			// settings, while node notes and post-run code live in this project's settings.
			Properties.Settings.Default.Save();
			Common.Properties.Settings.Default.Save();
        }

		public bool NodeNotes
		{
			get
			{
				return _nodeNotes;
			}
			set
			{
				if ( _nodeNotes == value )
				{
					return;
				}
				_nodeNotes = value;
				OnPropertyChanged( "NodeNotes" );
			}
		}

		public bool RunPostCode
		{
			get
			{
				return _runPostCode;
			}
			set
			{
				if ( _runPostCode == value )
				{
					return;
				}
				_runPostCode = value;
				OnPropertyChanged( "RunPostCode" );
			}
		}

		public MappingTypes MappingType
		{
			get
			{
				return _mappingType;
			}
			set
			{
				if ( _mappingType == value )
				{
					return;
				}
				_mappingType = value;
				OnPropertyChanged( "MappingType" );
			}
		}

        public string RunStatusFolder
        {
            get
            {
                return _runStatusFolder;
            }
            set
            {
                // The static string.Equals accepts null on either side, so a null folder is
                // compared without an exception.
                if ( string.Equals(value, _runStatusFolder ))
                {
                    return;
                }
                _runStatusFolder = value;
                OnPropertyChanged( "RunStatusFolder" );
            }
        }


		#endregion Public Properties

		#region Members

        IJobOptionsView _optionsView;

		IRunStatusManagerService  _runManagerSvc;

        bool                      _nodeNotes;
		bool                      _runPostCode;
		MappingTypes              _mappingType;

        string                    _runStatusFolder;

		#endregion Members
	}
}
