/*
 * Fetches the run status of a job from a management server and wraps it in a job entity that can
 * be opened as a document. GetEntity refreshes the run history first. It then reads live content
 * for an executing job, or fetches state through GetState for any other run state, and stamps the
 * entity with a name, ID, path and a status type taken from the object type. ViewJob publishes the
 * result through the event aggregator only when no error came back. Entities are cached on the
 * history, so repeated calls reuse and update one object.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Jobs.Properties;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System.IO;
using System.Windows;
using System;

namespace FendeVel.Unity.Jobs.Services
{
    public class DMSJobViewService : IDMSJobViewService
    {
        private IMessageBoxService MsgService { get; set; }

        public DMSJobViewService(IManagementServersService mgrServerSvc, IUnityContainer container, IEventAggregator aggregator, IMessageBoxService msgSvc)
        {
            ServersService = mgrServerSvc;
            Container = container;
            Aggregator = aggregator;
            MsgService = msgSvc;
        }

        public IManagementServersService ServersService { get; set; }

        public IUnityContainer Container { get; set; }

        public IEventAggregator Aggregator { get; set; }

        public IDMSJobEntity GetEntity(IDMSRunHistory history, out string error)
        {
            // get any errors after updating the run histories below. This way we can give the user
            // the freshest possible info
            error = null;

            // get any existing entity for this history
            // careful, it could have been jettisoned from memory
            IDMSJobEntity jobEntity = history.Entity;

            // First update the passed in history. Then since its
            // sent down to the server anyway, it will update the 
            // entity, if it exists, on the server as well.
            ServersService.RefreshRunHistory(history);

            // get the file name for the status
            string stateFileName = history.StateFileName;

            StreamReader stream;

            
            if(history.RunState == DmsJobExecutionState.JOB_IS_EXECUTING)
            {
                // The error is passed by ref and starts as null, so a null or empty value
                // afterwards means the stream can be read.
                stream = ServersService.GetExecutingJobInfo(history, ref error);

                if(String.IsNullOrEmpty(error))
                {
                    // A new entity is resolved from the container and stored on the history, so
                    // later calls reuse it.
                    if(jobEntity == null)
                    {
                        jobEntity = Container.Resolve<IDMSJobEntity>();
                        jobEntity.Content = stream.ReadToEnd();
                        history.Entity = jobEntity;
                    }
                    else
                    {
                        jobEntity.Content = stream.ReadToEnd();
                    }
                }
                stream?.Dispose();
            }
            else
            {
                // GetState may return the cached entity, a new one or null, and it shows its own
                // failures in message boxes.
                jobEntity = GetState(history, stateFileName, out error);
            }

            if (jobEntity != null)
            {
                jobEntity.Name = string.Format(Resources.DMSJobViewServiceStatusEntityName, history.Name);

                jobEntity.ID = history.ID;
                jobEntity.DMSRunHistory = history;
                jobEntity.Path = stateFileName;

                // Object types other than these three leave Type as it was.
                if (history.ObjectType == "ProcessJob")
                {
                    jobEntity.Type = "ProcessJobStatus";
                }
                else if (history.ObjectType == "DataJob")
                {
                    jobEntity.Type = "DataJobStatus";
                }
                else if (history.ObjectType == "ArchitectJob")
                {
                    jobEntity.Type = "ArchitectStatus";
                }
            }

            // The timestamp is set only when no error occurred, so it records the last successful
            // fetch.
            if(String.IsNullOrEmpty(error))
            {
                jobEntity.UpdatedDateTime = DateTime.Now;
            }

            return jobEntity;
        }

        public IDMSJobEntity ViewJob(IDMSRunHistory history)
        {
            string error;

            IDMSJobEntity jobEntity = GetEntity(history, out error);

            // Both checks are needed: a failed state fetch can still hand back a cached entity
            // together with an error.
            if(String.IsNullOrEmpty(error) && jobEntity != null)
            {
                OpenEntityEvent entityEvent = Aggregator.GetEvent<OpenEntityEvent>();
                // The entity is returned even when it is not published, so callers can inspect it.
                if(entityEvent != null)
                {
                    entityEvent.Publish(jobEntity);
                }
            }

            return jobEntity;
        }

        /// <summary>
        /// Determines the job entity for history.
        /// </summary>
        /// <param name="history">history.</param>
        /// <param name="filename">The status file.</param>
        /// <param name="error">Any error message that may have arisen.</param>
        /// <returns>The job entity.</returns>
        private IDMSJobEntity GetState(IDMSRunHistory history, string filename, out string error)
        {
            IDMSJobEntity jobEntity = history.Entity;

            // With no state available, the error is built and shown here, and the cached entity,
            // which may be null, is returned unchanged.
            if (!history.HasState)
            {
                error = string.Format(Resources.DMSJobViewServiceCompletesStatusErrorMessage, history.DisplayType, history.Name, history.RequestId);
                MsgService.Show(error, Resources.DMSJobViewServiceCompletesStatusErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);

                return jobEntity;
            }

            bool success = ServersService.GetStateInformation(history, filename, out error);

            // On failure, the server's error text is shown and also passed back through the out
            // parameter.
            if (!success)
            {
                MsgService.Show(error, Resources.DMSJobViewServiceCompletesStatusErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (jobEntity == null)
            {
                // A new entity is created only after a successful fetch, and it is cached on the
                // history.
                jobEntity = Container.Resolve<IDMSJobEntity>();
                jobEntity.ID = history.ID;
                history.Entity = jobEntity;
            }

            return jobEntity;
        }
    }
}
