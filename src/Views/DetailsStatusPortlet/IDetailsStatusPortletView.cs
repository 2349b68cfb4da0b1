/*
 * The run status panel of a job and its saved run histories, and the dialog that picks the folder
 * the histories are saved in.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using Microsoft.Practices.Unity.Utility;

namespace FendeVel.Unity.Jobs.Views.DetailsStatusPortlet
{
    public interface IDetailsStatusPortletView : IView
    {
        event SelectionChangedEventHandler SelectionChanged;
        event EventHandler<EventArgs> SelectFolderClicked;
        Pair<string, string> SelectedItem { get; set; }
        object ProgressIndicator { get; set; }
    }

    public interface IDetailsStatusPortletPresenter : IPortletPresenter, INotifyPropertyChanged, IDisposable
    {
    }
}

namespace FendeVel.Unity.Jobs.Views.SelectRunStatusFolderDialog
{
    public interface ISelectRunStatusFolderDialogPresenter
    {
        void Show();
    }

    /// <summary>Lets the user choose the run-status folder, kept in the host's settings.</summary>
    public class SelectRunStatusFolderDialogPresenter : ISelectRunStatusFolderDialogPresenter
    {
        public void Show()
        {
            using (var dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.ShowNewFolderButton = true;
                dlg.SelectedPath = FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    FendeVel.Unity.Common.Properties.Settings.Default.RunStatusFolder = dlg.SelectedPath;
                    FendeVel.Unity.Common.Properties.Settings.Default.Save();
                }
            }
        }
    }
}
