/*
 * Tests three parts of the jobs module: the DMS job view service, the breakpoints presenter and
 * the run-service event names. The first test writes history and status files into a temporary
 * management-server folder. It then checks that ViewJob builds an entity with a type-specific name
 * and Type, caches it on the history, refreshes its content on later calls and publishes
 * OpenEntityEvent. The second test wires a job and a fake view into the container and watches the
 * shared commands turn on and off as the selection changes, then unregister on Dispose.
 */
using System.Collections.Generic;
using System.IO;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Jobs.Services;
using FendeVel.Unity.Jobs.Services.Run;
using FendeVel.Unity.Jobs.Views.BreakpointsView;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Xunit;

namespace Unity.Jobs.Tests
{
    public class RunStatusTests
    {
        private readonly IUnityContainer container = TestHost.Start();

        [Fact]
        public void ExecutingJobStatusIsReadFromTheServerAndOpenedOnce()
        {
            // The service reads its history and status files from ManagementServerFolder, so
            // pointing that folder at an empty temporary directory keeps the test apart from real
            // data.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            FendeVel.Unity.Common.Properties.Settings.Default.ManagementServerFolder = folder;
            var opened = new List<IEntity>();
            // Every entity published through OpenEntityEvent is collected here so the number of
            // publications can be counted.
            container.Resolve<IEventAggregator>().GetEvent<OpenEntityEvent>().Subscribe(opened.Add);
            var service = container.Resolve<IDMSJobViewService>();

            // Each key is both the history file name and the ObjectType, and its value is the
            // entity Type the service is expected to produce for it.
            var types = new Dictionary<string, string> { { "DataJob", "DataJobStatus" }, { "ProcessJob", "ProcessJobStatus" }, { "ArchitectJob", "ArchitectStatus" } };
            foreach (var type in types)
            {
                // The history file holds key=value lines, and StateFileName names the status file
                // whose text becomes the entity content.
                File.WriteAllLines(Path.Combine(folder, type.Key + ".history"), new[] {
                    "Name=Run " + type.Key, "ObjectType=" + type.Key, "RunState=JOB_IS_EXECUTING", "StateFileName=" + type.Key + ".status" });
                File.WriteAllText(Path.Combine(folder, type.Key + ".status"), "step 1 of 3");
                var history = new DMSRunHistory(type.Key);

                IDMSJobEntity entity = service.ViewJob(history);

                Assert.Equal(type.Value, entity.Type);
                Assert.Equal("Run " + type.Key + " status", entity.Name);
                Assert.Equal("step 1 of 3", entity.Content);
                Assert.Same(entity, history.Entity);
                File.WriteAllText(Path.Combine(folder, type.Key + ".status"), "step 2 of 3");
                // A second call returns the cached entity but reloads its content from the status
                // file that was just rewritten.
                Assert.Same(entity, service.ViewJob(history));
                Assert.Equal("step 2 of 3", entity.Content);
            }
            // Three job types times two ViewJob calls each gives six, so the test expects the
            // event to be published on every call, including the cached one.
            Assert.Equal(6, opened.Count);

            string error;
            File.Delete(Path.Combine(folder, "DataJob.status"));
            // When the status file is missing, GetEntity is expected to report the problem through
            // the out parameter instead of returning content.
            service.GetEntity(new DMSRunHistory("DataJob"), out error);
            Assert.Contains("no status", error);
            // Passing true deletes the folder together with the history and status files still in
            // it.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void BreakpointsListTheJobsBreakpointNodesAndFollowTheSelection()
        {
            var job = new WorkFlowJob();
            var stop = job.Add(new WorkFlowNode("1", "Stop here", "T") { IsBreakpoint = true });
            job.Add(new WorkFlowNode("2", "Run on", "T"));
            var view = new FakeView();
            // The job and the view are registered before the presenter is resolved so that its
            // constructor receives them.
            container.RegisterInstance<IWorkFlowJob>(job).RegisterInstance<IBreakpointsView>(view);
            var commands = container.Resolve<ICommands>();

            var presenter = (BreakpointsPresenter)container.Resolve<IBreakpointsPresenter>();

            // Only the node marked IsBreakpoint is listed, so Single also proves that the second
            // node was skipped.
            Assert.Same(stop, Assert.Single(presenter.BreakpointItems).Node);
            Assert.Same(presenter, view.Model);
            // FindInFlow needs a selected item, while DeleteAllBreakpoints only needs at least one
            // breakpoint to exist.
            Assert.False(commands.FindInFlow.CanExecute(null));
            Assert.True(commands.DeleteAllBreakpoints.CanExecute(null));
            // Select raises SelectionChanged on the fake view, which the presenter is expected to
            // handle by enabling the commands that need a selection.
            view.Select(presenter.BreakpointItems[0]);
            Assert.True(commands.FindInFlow.CanExecute(null));
            Assert.True(commands.DeleteBreakpoint.CanExecute(null));

            // Disposing the presenter must remove its commands from the shared composite commands,
            // leaving their RegisteredCommands empty.
            presenter.Dispose();
            Assert.Empty(commands.FindInFlow.RegisteredCommands);
            Assert.Empty(commands.DeleteAllBreakpoints.RegisteredCommands);
        }

        [Fact]
        public void RunServiceEventNamesStayAsTheyAre()
        {
            // These assertions fix the exact event-name strings, so renaming a constant's value
            // makes the test fail.
            Assert.Equal("Run_nodepm_added", RunServiceEvents.RUN_NODE_PM_ADDED);
            Assert.Equal("running_enabled", RunServiceEvents.RUNNING_ENABLED_CHANGED);
        }
    }
}
