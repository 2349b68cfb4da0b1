/*
 * The job options pages: their views, presenters and the values of the new-job defaults.
 */
using System;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Views.JobOptions
{
    public interface IJobOptionsView : IView
    {
        event EventHandler Browse;
    }

    public interface IJobOptionsPresenter
    {
        void Save();
    }

    /// <summary>Options page shown as a plain WPF control bound to its Model.</summary>
    public class OptionsView : UserControl, IView
    {
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }

    public class JobOptionsView : OptionsView, IJobOptionsView
    {
        public event EventHandler Browse;
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions
{
    public enum LayoutDirections { LEFT_TO_RIGHT, TOP_TO_BOTTOM }
    public enum NoteColors { YELLOW, BLUE, GREEN, PINK }
    public enum NodeErrors { JOB_SETTING, STOP, CONTINUE }
    public enum BindingErrors { JOB_SETTING, STOP, CONTINUE }

    public interface INewJobOptionsView : IView
    {
    }

    public interface INewJobOptionsPresenter
    {
        void Save();
    }

    public class NewJobOptionsView : OptionsView, INewJobOptionsView
    {
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.NodeSpecificOptions
{
    public interface INodeSpecificOptionsPresenter
    {
        void Save();
    }

    public class NodeSpecificOptionsView : OptionsView
    {
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions
{
    public enum ProviderTypes { GENERATE, FROM_FILE }

    public interface IExternalDataProviderOptionsView : IView
    {
        event EventHandler Browse;
    }

    public interface IExternalDataProviderOptionsPresenter
    {
        void Save();
    }

    public class ExternalDataProviderOptionsView : OptionsView, IExternalDataProviderOptionsView
    {
        public event EventHandler Browse;
    }
}

namespace FendeVel.Unity.Jobs.Views.JobOptions.AdvancedOptions
{
    public interface IKeyValueDialogPresenter
    {
        string Text { get; set; }
        bool Show();
    }
}
