/*
 * The numeric box for a fork loop's parallel iterations; its Model is the properties presenter.
 */
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties
{
    public interface IForkLoopIterationsView : IView
    {
    }

    public interface IForkLoopPropertiesPresenter
    {
        string ParallelIterations { get; set; }
        void HandleResetButtonSelected(object sender, System.EventArgs e);
    }
}
