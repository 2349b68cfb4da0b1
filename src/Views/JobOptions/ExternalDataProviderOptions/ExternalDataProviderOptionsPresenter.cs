/*
 * Lets the user edit the external data provider settings: a row count, a provider type, a
 * generated text and a source file path. The constructor copies each value from Settings.Default
 * into the bound properties. It then makes itself the view's model and subscribes to the view's
 * Browse event. Each property setter raises a change notification only when the value differs, and
 * Save writes the four values back and persists them. Browse opens a file dialog whose result can
 * replace the file path.
 */
using System;
using System.Windows.Forms;
using FendeVel.Unity.Common.Views.Options;
using FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Jobs.Properties;

namespace FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions
{
    /// <summary>
    /// Responsible for controlling the view.
    /// </summary>
    public class ExternalDataProviderOptionsPresenter : AbstractOptionsPresenter, IExternalDataProviderOptionsPresenter
    {
        //prive fields
        private IExternalDataProviderOptionsView _optionsView;

        //local fields
        private int _rowsData;
        private ProviderTypes _providerType;
        private string _generatedText;
        private string _fromFileText;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExternalDataProviderOptionsPresenter(IUnityContainer container, IExternalDataProviderOptionsView view)
        {
            View = view;
            Name = "External data provider";
            ParentName = "Job";

            // The loaded values are already in place when the view receives this presenter as its
            // model.
            RowsData = Settings.Default.RowsData;
            ProviderType = Settings.Default.ProviderType;
            GeneratedText = Settings.Default.GeneratedText;
            FromFileText = Settings.Default.FromFileText;

            //hook up view, set data context
            _optionsView = view;
            _optionsView.Model = this;
            view.Browse += HandleBrowse;
        }

        /// <summary>
        /// The dialog opens on the current path and accepts only existing .txt files. On cancel
        /// FromFileText stays unchanged. On OK the new path goes through the setter, so the bound
        /// view is notified.
        /// </summary>
        private void HandleBrowse(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.RestoreDirectory = true;
            ofd.Filter = "Text files (*.txt)|*.txt";
            ofd.CheckFileExists = true;
            ofd.FileName = FromFileText;
            if(ofd.ShowDialog() == DialogResult.OK)
            {
                FromFileText = ofd.FileName;
            }
            ofd.Dispose();
        }

        /// <summary>
        /// Saves options to the user configuration file
        /// </summary>
        public override void Save()
        {
            Settings.Default.RowsData = RowsData;
            Settings.Default.ProviderType = ProviderType;
            Settings.Default.GeneratedText = GeneratedText;
            Settings.Default.FromFileText = FromFileText;
            // Without this call the assigned values would stay in memory only and would be lost
            // when the application exits.
            Settings.Default.Save();
        }

        #region bindings

        public int RowsData
        {
            get { return _rowsData; }
            set
            {
                // Returning early on an equal value keeps repeated assignments, such as loading
                // the same setting again, from raising a redundant PropertyChanged.
                if (_rowsData == value) return;

                _rowsData = value;
                OnPropertyChanged("RowsData");
            }
        }

        public ProviderTypes ProviderType
        {
            get { return _providerType; }
            set
            {
                if (_providerType == value) return;

                _providerType = value;
                OnPropertyChanged("ProviderType");
            }
        }

        public string GeneratedText
        {
            get { return _generatedText; }
            set
            {
                if (_generatedText == value) return;

                _generatedText = value;
                OnPropertyChanged("GeneratedText");
            }
        }

        public string FromFileText
        {
            get { return _fromFileText; }
            set
            {
                if (_fromFileText == value) return;

                _fromFileText = value;
                OnPropertyChanged("FromFileText");
            }
        }

        #endregion
    }
}
