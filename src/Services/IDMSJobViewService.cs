/*
 * Fetches and opens the run status of a job run on a management server.
 */
using FendeVel.Unity.Common.Services.Job;

namespace FendeVel.Unity.Jobs.Services
{
    public interface IDMSJobViewService
    {
        IDMSJobEntity GetEntity(IDMSRunHistory history, out string error);
        IDMSJobEntity ViewJob(IDMSRunHistory history);
    }
}
