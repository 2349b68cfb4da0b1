/*
 * Holds the default connection settings for a remote workspace host and a parallel iteration
 * count, loaded from and saved to the application settings. The constructor attaches itself as the
 * view's model and then copies each setting into a bound property. It decrypts the stored password
 * before passing it through HostPassword. That setter encrypts again, so the presenter keeps only
 * the encrypted form or null in its field. Save writes that form back unchanged, and every setter
 * raises PropertyChanged so the bound view can refresh.
 */
using FendeVel.Unity.Common.Views.Options;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.DotNetBaseCpp;

namespace FendeVel.Unity.Jobs.Views.JobOptions.NodeSpecificOptions
{
    public class NodeSpecificOptionsPresenter : AbstractOptionsPresenter, INodeSpecificOptionsPresenter
    {
        //privates
        private NodeSpecificOptionsView _optionsView;

        //locals
        private string _hostName;
        private string _hostPort;
        private string _hostUser;
        private string _hostPassword;
        private int _parallelIterations;

        /// <summary>
        /// Constructor
        /// </summary>
        public NodeSpecificOptionsPresenter(IUnityContainer container, NodeSpecificOptionsView view)
        {
            View = view;
            Name = "Node defaults";
            ParentName = "Job";

            //hook up view, set data context
            _optionsView = view;
            _optionsView.Model = this;

            // Initialize local variables
            HostName = Settings.Default.SASWorkspaceHostName;
            HostPort = Settings.Default.SASWorkspaceHostPort;
            HostUser = Settings.Default.SASWorkspaceHostUser;

            //decrypt the stored encrypted text and put in the local var
            string pass = Settings.Default.SASWorkspaceHostPassword;
            // A null or empty stored password skips DfUtil.DecryptString, which leaves
            // HostPassword at its default of null.
            if ((pass != null) && (pass.Length > 0))
            {
                HostPassword = DfUtil.DecryptString(Settings.Default.SASWorkspaceHostPassword);
            }
            ParallelIterations = Settings.Default.ParallelIteratorIterations;

        }

        /// <summary>
        /// Saves options to the application level configuration file
        /// </summary>
        public override void Save()
        {
            Settings.Default.SASWorkspaceHostName = HostName;
            Settings.Default.SASWorkspaceHostPort = HostPort;
            Settings.Default.SASWorkspaceHostUser = HostUser;
            // HostPassword already returns the encrypted text, so it is stored without another
            // encryption step. Together with the constructor's decrypt-then-encrypt round trip,
            // this keeps the setting in the same encrypted form.
            Settings.Default.SASWorkspaceHostPassword = HostPassword;
            Settings.Default.ParallelIteratorIterations = ParallelIterations;
            Settings.Default.Save();
        }

        #region bindings

        public string HostName
        {
            get { return _hostName; }
            set
            {
                if (_hostName == value) return;

                _hostName = value;
                OnPropertyChanged("HostName");
            }
        }

        public string HostPort
        {
            get { return _hostPort; }
            set
            {
                if (_hostPort == value) return;

                _hostPort = value;
                OnPropertyChanged("HostPort");
            }
        }

        public string HostUser
        {
            get { return _hostUser; }
            set
            {
                if (_hostUser == value) return;

                _hostUser = value;
                OnPropertyChanged("HostUser");
            }
        }

        public string HostPassword
        {
            get { return _hostPassword; }
            set
            {
                // The incoming plain text is encrypted before the comparison, so the check tests
                // the new ciphertext against the stored ciphertext. A null value skips encryption,
                // clears the field and always raises the notification.
                string encPass = null;
                if (value != null)
                {
                    encPass = DfUtil.EncryptString(value);
                }
                if (_hostPassword != null && encPass != null &&_hostPassword.Equals(encPass)) return;

                _hostPassword = encPass;
                OnPropertyChanged("HostPassword");
            }
        }

        public int ParallelIterations
        {
            get { return _parallelIterations; }
            set
            {
                if (_parallelIterations == value) return;

                _parallelIterations = value;
                OnPropertyChanged("ParallelIterations");
            }
        }

        #endregion
    }
}
