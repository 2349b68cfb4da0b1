/*
 * The log row details dialog: its presenter interface and its content control.
 */
using System.Windows.Controls;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Views.LogView
{
    public interface ILogRowDetailsDialogPresenter
    {
        IRunWorkFlowObjectPM RunNode { get; set; }
        bool Show();
    }

    public class LogRowDetailsView : UserControl, IView
    {
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
