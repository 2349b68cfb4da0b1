/*
 * The process-flow tab of a job editor, resolved from the job's container.
 */
namespace FendeVel.Unity.Jobs.Editor.WorkFlowTabView
{
    public interface IWorkFlowTabPresenter
    {
    }

    public class WorkFlowTabPresenter : IWorkFlowTabPresenter
    {
    }
}
