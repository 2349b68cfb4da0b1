/*
 * Tests for the data-job editor presenter and the fork-loop properties presenter, each on a fresh
 * container from TestHost.Start. The editor test registers a job service, fake views and the
 * repository entity before resolving the editor by name, then checks its commands, node presenters
 * and help page. The fork-loop tests go through the ForkLoop helper, which registers the shared
 * undo manager so the presenter's edits can be undone and redone.
 */
using System;
using FendeVel.Framework.Views.Help;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Jobs.Editor;
using FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties;
using FendeVel.Unity.Jobs.Views.EditorStatusView;
using FendeVel.Unity.Repository;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;
using Xunit;

namespace Unity.Jobs.Tests
{
    public class EditorTests
    {
        private readonly IUnityContainer container = TestHost.Start();

        [Fact]
        public void DataJobEditorTurnsOffRunCommandsAndHoldsOneInputsTab()
        {
            var flow = new DataFlow { Name = "Load" };
            // All of these must be registered before the editor is resolved; the entity gives the
            // job its path Local /Jobs/Load and type DataJob.
            container.RegisterInstance<IJobService>(new JobService(flow, new UndoManager()))
                .RegisterInstance<FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.IInputsView>(new FakeView())
                .RegisterInstance<IJobEditorView>(new FakeView())
                .RegisterInstance<IEditorStatusView>(new EditorStatus())
                .RegisterInstance<IEntity>(new RepositoryEntity(PathURL.GetPathURL("Local", "/Jobs/Load", "DataJob"), "DataJob"));
            var editor = container.Resolve<AbstractFlowEditorPresenter>("DataJob");

            editor.SetActive(true);
            // Shown is read through the type, not an instance, so Contains is asserted rather than
            // an exact list.
            editor.ShowHelp();

            Assert.False(editor.PauseCommand.IsActive);
            Assert.False(editor.RunProcessJobCommand.IsActive);
            Assert.False(editor.RunContinueCommand.IsActive);
            // A data job holds exactly one node presenter, the inputs presenter.
            Assert.IsType<FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.InputsPresenter>(Assert.Single(editor.NodePresenters));
            Assert.Contains("DataJobs/dfU_DataFlow.html", HelpPresenter.Shown);
        }

        /// <summary>
        /// Fake status view: FakeView plus the Message property that IEditorStatusView asks for.
        /// </summary>
        private class EditorStatus : FakeView, IEditorStatusView
        {
            public string Message { get; set; }
        }

        private readonly UndoManager undo = new UndoManager();

        /// <summary>
        /// Registers the fake iterations view and the shared undo manager before resolving, then
        /// gives the presenter a FORK node whose BRANCH_COUNT input starts at "4".
        /// </summary>
        private ForkLoopPropertiesPresenter ForkLoop(out NodeStringParameter count)
        {
            container.RegisterInstance<IForkLoopIterationsView>(new FakeView()).RegisterInstance<IUndoManager>(undo);
            var presenter = (ForkLoopPropertiesPresenter)container.Resolve<IForkLoopPropertiesPresenter>();
            var node = new WorkFlowJob().Add(new WorkFlowNode("F", "Fork", "FORK"));
            count = new NodeStringParameter("BRANCH_COUNT", "4");
            node.AddInputParameter(count);
            presenter.Model = node;
            return presenter;
        }

        [Fact]
        public void ForkLoopIterationsAreUndoneAndRedone()
        {
            NodeStringParameter count;
            ForkLoopPropertiesPresenter presenter = ForkLoop(out count);

            // Writing through the presenter updates the parameter and records one undo step, so
            // Undo shows "4" and Redo shows "8" again.
            presenter.ParallelIterations = "8";
            Assert.Equal("8", count.DefaultValue);
            undo.Undo();
            Assert.Equal("4", presenter.ParallelIterations);
            undo.Redo();
            Assert.Equal("8", presenter.ParallelIterations);
        }

        [Fact]
        public void ForkLoopFlagsAnInvalidCountAndResetsItFromTheSetting()
        {
            NodeStringParameter count;
            ForkLoopPropertiesPresenter presenter = ForkLoop(out count);
            var changed = 0;
            presenter.PropertyChanged += (s, e) => changed += e.PropertyName == "ParallelIterations" ? 1 : 0;

            // Set on the parameter directly, not through the presenter; the presenter still
            // notices, shows the reset region naming the bad value and raises ParallelIterations
            // changed exactly once.
            count.DefaultValue = "-1";
            Assert.True(presenter.IsResetRegionVisible);
            Assert.Contains("-1", presenter.ResetMessage);
            Assert.Equal(1, changed);

            // Reset writes the ParallelIteratorIterations setting, as text, into the parameter and
            // hides the region.
            presenter.HandleResetButtonSelected(this, EventArgs.Empty);
            Assert.Equal(FendeVel.Unity.Jobs.Properties.Settings.Default.ParallelIteratorIterations.ToString(), count.DefaultValue);
            Assert.False(presenter.IsResetRegionVisible);
        }
    }
}
