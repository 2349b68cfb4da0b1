/*
 * Backs a dialog that shows the details of one run log row. The constructor wires the view to this
 * presenter and hides the standard buttons. Three commands take a row item as their parameter and
 * ask it to display its run-time value or variable value. RunNode sets the dialog title from the
 * node name.
 */
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services.Job;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;
using Common_RS = FendeVel.Unity.Common.Properties.Resources;

namespace FendeVel.Unity.Jobs.Views.LogView {
    public class LogRowDetailsDialogPresenter : AbstractDialogPresenter, ILogRowDetailsDialogPresenter {
        private IRunWorkFlowObjectPM _runNode;

        private LogRowDetailsView DetailsView {
            get;
            set;
        }

        public DelegateCommand ViewTableInputs {
            get;
            private set;
        }

        public DelegateCommand ViewTableOutputs {
            get;
            private set;
        }

        public DelegateCommand ViewVariableValue {
            get;
            private set;
        }

        /// <summary>
        /// OK, Cancel and Help are collapsed, so none of the base dialog's standard buttons appear.
        /// </summary>
        public LogRowDetailsDialogPresenter( IUnityContainer container, LogRowDetailsView view ) : base( container ) {
            view.Model = this;
            this.Content = view;
            this.DetailsView = view;

            this.OK.Visibility = System.Windows.Visibility.Collapsed;
            this.Cancel.Visibility = System.Windows.Visibility.Collapsed;
            this.Help.Visibility = System.Windows.Visibility.Collapsed;

            // The input and output commands share ShowRunTimeValue. Each parameter is cast with
            // as, so a null or wrongly typed parameter does nothing instead of throwing.
            ViewTableInputs = new DelegateCommand( ViewInputTable );
            ViewTableOutputs = new DelegateCommand( ViewOutputTable );
            ViewVariableValue = new DelegateCommand( ExecuteViewVariableValue );

            // These limits keep the dialog between 200 by 100 and 1000 by 800.
            MinWidth = 200;
            MinHeight = 100;

            MaxWidth = 1000;
            MaxHeight = 800;
        }

        private void CreateCommands() {
        }

        public IRunWorkFlowObjectPM RunNode {
            get {
                return _runNode;
            }
            // The title is formatted only for a non-null node; setting null clears the stored node
            // but keeps the previous title.
            set {
                _runNode = value;
                OnPropertyChanged( "RunNode" );

                if( null != value ) {
                    Title = string.Format( RS.LogRowDetailsDialogTitleFormat, value.Name );
                }
            }
        }

        /// <summary>
        /// The same pattern applies here: a parameter that is not an IJobVariablePM is ignored.
        /// </summary>
        private void ExecuteViewVariableValue( object parameter ) {
            ShowVariableValue( parameter as IJobVariablePM );
        }

        private void ShowVariableValue( IJobVariablePM pm ) {
            if( null != pm ) {
                    pm.DisplayValue();
            }
        }

        private void ViewInputTable( object parameter ) {
            ShowRunTimeValue( parameter as FendeVel.Unity.Common.Views.InputsOutputs.INodeParameterPM );
        }

        private void ShowRunTimeValue( FendeVel.Unity.Common.Views.InputsOutputs.INodeParameterPM parameter ) {
            if( null != parameter ) {
                parameter.DisplayRunTimeValue();
            }
        }

        private void ViewOutputTable( object parameter ) {
            ShowRunTimeValue( parameter as FendeVel.Unity.Common.Views.InputsOutputs.INodeParameterPM );
        }
    }
}
