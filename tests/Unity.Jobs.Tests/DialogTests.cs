/*
 * Tests for the dialog, wizard and input-grid presenters of the jobs module, each resolved from a
 * container that TestHost.Start builds afresh for every test instance. Refusals are checked
 * through the recorded messages of the message box service and a null DialogResult; edits are
 * checked through parameter default values and the undo managers they land on. The Inputs helper
 * builds a two-node flow and registers the shared inputsView, so it must run before any presenter
 * that needs IInputsView is resolved, and jobUndo collects every job-level undo step of a test.
 */
using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesDialog;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable;
using FendeVel.Unity.Jobs.Views.JobOptions.AdvancedOptions;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;
using Xunit;

namespace Unity.Jobs.Tests
{
    public class DialogTests
    {
        private readonly IUnityContainer container = TestHost.Start();

        public DialogTests()
        {
            // Registered before anything is resolved, so every column-mappings page presenter in
            // these tests gets this fake view.
            container.RegisterInstance<IColumnMappingsView>(new FakeView());
        }

        /// <summary>
        /// Resolved on each read; the cast throws unless the container hands out a
        /// MessageBoxService, whose Shown list keeps one entry per message shown.
        /// </summary>
        private MessageBoxService Messages { get { return (MessageBoxService)container.Resolve<IMessageBoxService>(); } }

        [Fact]
        public void ParameterNameDialogRefusesEmptyAndExistingNames()
        {
            var dialog = container.Resolve<IParameterNameDialogPresenter>();
            var node = new WorkFlowJob().Add(new WorkFlowNode("N", "N", "T"));
            node.AddInputParameter(new NodeStringParameter("Total", "1"));
            dialog.Node = node;
            // The same presenter is driven as an AbstractDialogPresenter to press OK and read
            // DialogResult.
            var ok = (AbstractDialogPresenter)dialog;

            // The node already has an input named "Total", so "total" is refused although its case
            // differs; each refusal shows one message and leaves DialogResult null.
            foreach (string refused in new[] { "", "total" })
            {
                dialog.Text = refused;
                ok.ExecuteOKCommand();
                Assert.Null(ok.DialogResult);
            }
            // One message per refused name; index 1 is the message for "total" and must name it.
            Assert.Equal(2, Messages.Shown.Count);
            Assert.Contains("total", Messages.Shown[1]);

            dialog.Text = "Average";
            ok.ExecuteOKCommand();
            Assert.True(ok.DialogResult);
        }

        [Fact]
        public void KeyValueDialogRefusesEmptyText()
        {
            var dialog = container.Resolve<IKeyValueDialogPresenter>();
            var ok = (AbstractDialogPresenter)dialog;

            // OK with Text never set is refused with exactly one message.
            ok.ExecuteOKCommand();
            Assert.Null(ok.DialogResult);
            Assert.Single(Messages.Shown);

            dialog.Text = "KEY";
            ok.ExecuteOKCommand();
            Assert.True(ok.DialogResult);
        }

        /// <summary>
        /// Bare fake of a table parameter model: the tests set only Parameter, and
        /// DisplayRunTimeValue does nothing.
        /// </summary>
        private class SourcePM : ITableNodeParameterPM
        {
            public string Name { get; set; }
            public INode Owner { get; set; }
            public INodeParameter Parameter { get; set; }
            public IList<string> RunTimeValues { get; set; }
            public void DisplayRunTimeValue() { }
        }

        /// <summary>
        /// Fake wizard whose Show always returns false; Mappings is the dictionary the page hands
        /// its result to.
        /// </summary>
        private class Wizard : ISourceBindingTableWizardPresenter
        {
            public IJobService JobService { get; set; }
            public ITableNodeParameterPM InputParameter { get; set; }
            public IUndoManager UndoManager { get; set; }
            public bool Show() { return false; }
            public INodeParameterPM SourceParameter { get; set; }
            public ITableJobVariable SourceVariable { get; set; }
            public IDictionary<string, string> Mappings { get; set; }
        }

        [Fact]
        public void ColumnMappingsPageRefreshesOnceClearsOnANewSourceAndHandsMappingsOn()
        {
            // Source columns are "id" and "Name", input columns "ID" and "CITY"; only ID finds a
            // source column ("id"), so one mapping results.
            var page = container.Resolve<IColumnMappingsPagePresenter>();
            var source = new TableNodeParameter("SRC", "id", "Name");
            var wizard = new Wizard { SourceParameter = new SourcePM { Parameter = source } };
            page.Wizard = wizard;
            page.InputParameter = new TableNodeParameter("IN", "ID", "CITY");

            page.OnNextTo();
            page.OnFinish();
            Assert.Equal("id", wizard.Mappings["ID"]);

            // A second OnNextTo with the same source keeps the single mapping rather than adding
            // to it.
            page.OnNextTo();
            Assert.Single(wizard.Mappings);

            // A source with another parameter makes the next OnNextTo empty the mappings.
            wizard.SourceParameter = new SourcePM { Parameter = new TableNodeParameter("OTHER", "ID") };
            page.OnNextTo();
            Assert.Empty(wizard.Mappings);

            // One undoable is added so the assertion shows that OnBackFrom both allows going back
            // and leaves nothing to undo.
            page.UndoManager.AddUndoable(new CompoundUndoable("u", "r"));
            Assert.True(page.OnBackFrom());
            Assert.False(page.UndoManager.CanUndo);
        }

        [Fact]
        public void SourceBindingPageRelaysEventsUntilDisposed()
        {
            // The concrete presenter is registered as the instance so that the page resolved next
            // wraps this same object and relays its events.
            var wrapped = (SourceBindingPresenter)container.Resolve<ISourceBindingPresenter>();
            container.RegisterInstance<ISourceBindingPresenter>(wrapped);
            var page = container.Resolve<ISourceBindingPagePresenter>();
            var senders = new List<object>();
            page.DefaultAction += (s, e) => senders.Add(s);
            page.SelectionChanged += (s, e) => senders.Add(e.SelectedItems[0]);

            wrapped.Open("row");
            // Opening "row" must reach both handlers: first "row", then the wrapped presenter;
            // after Dispose nothing more is added.
            Assert.Equal(new object[] { "row", wrapped }, senders);

            page.Dispose();
            wrapped.Open("other");
            Assert.Equal(2, senders.Count);
        }

        /// <summary>
        /// Shared by the Inputs helper and the tests that use it; xUnit makes a new instance, and
        /// so a new manager and view, for each test.
        /// </summary>
        private readonly UndoManager jobUndo = new UndoManager();
        private readonly FakeView inputsView = new FakeView();

        /// <summary>
        /// Builds a source node whose output table has columns id and city, and a sink with a
        /// string input Name ("a") and a table input IN (ID, CITY); the returned args tie the sink
        /// to a JobService over the flow and jobUndo.
        /// </summary>
        private NodeActionEventArgs Inputs(out NodeStringParameter text, out TableNodeParameter table)
        {
            var flow = new WorkFlowJob();
            var source = flow.Add(new WorkFlowNode("S", "Source", "T"));
            source.AddOutputParameter(new TableNodeParameter("OUT", "id", "city"));
            var node = flow.Add(new WorkFlowNode("N", "Sink", "T"));
            text = new NodeStringParameter("Name", "a");
            table = new TableNodeParameter("IN", "ID", "CITY");
            node.AddInputParameter(text);
            node.AddInputParameter(table);
            container.RegisterInstance<IInputsView>(inputsView);
            return new NodeActionEventArgs { Node = node, IsEditable = true, JobService = new JobService(flow, jobUndo) };
        }

        [Fact]
        public void InputsGridShowsEachInputAndEditsOnlyWhenEditable()
        {
            NodeStringParameter text;
            TableNodeParameter table;
            NodeActionEventArgs args = Inputs(out text, out table);
            var inputs = container.Resolve<IInputsPresenter>();

            inputs.SetupPresenter(args);
            Assert.Same(args.Node, inputsView.Node);
            Assert.True(inputsView.IsEditable);
            // Parameters[0] is the string input, which must not be wrapped as a table model;
            // Parameters[1] wraps the very table instance.
            Assert.IsNotType<TableNodeParameterPM>(inputsView.Parameters[0]);
            Assert.Same(table, Assert.IsAssignableFrom<ITableNodeParameterPM>(inputsView.Parameters[1]).Parameter);

            inputsView.Select(inputsView.Parameters[0]);
            // An edit of the selected row writes the default value and leaves one step on jobUndo,
            // so one Undo gives back "a".
            inputsView.EndEdit("b");
            Assert.Equal("b", text.DefaultValue);
            jobUndo.Undo();
            Assert.Equal("a", text.DefaultValue);

            inputs.IsEditable = false;
            // Parameter 0 is still selected, but with IsEditable false the edit must not reach the
            // parameter.
            inputsView.EndEdit("c");
            Assert.Equal("a", text.DefaultValue);
        }

        [Fact]
        public void AdvancedPropertiesOkIsOneJobUndoAndCancelUndoesTheEdits()
        {
            NodeStringParameter text;
            TableNodeParameter table;
            NodeActionEventArgs args = Inputs(out text, out table);
            // First round presses OK, second presses Cancel, on the same parameter; the OK round
            // undoes its step at the end, so the Cancel round starts again from "a".
            foreach (bool ok in new[] { true, false })
            {
                var inputs = container.Resolve<InputsPresenter>();
                // Registered so that the dialog resolved next uses this InputsPresenter.
                container.RegisterInstance<IInputsPresenter>(inputs);
                var dialog = (AdvancedPropertiesDialogPresenter)container.Resolve<IAdvancedPropertiesDialogPresenter>();
                dialog.OuterUndo = jobUndo;
                dialog.InnerUndo = new UndoManager();
                inputs.SetupPresenter(args);
                inputsView.Select(inputsView.Parameters[0]);
                // Two edits go to the dialog's inner undo manager; OK must fold them into one step
                // on jobUndo, Cancel must roll both back.
                inputsView.EndEdit("b");
                inputsView.EndEdit("c");

                if (ok) dialog.ExecuteOKCommand(); else dialog.ExecuteCancelCommand();

                Assert.Equal(ok, dialog.DialogResult);
                Assert.Equal(ok ? "c" : "a", text.DefaultValue);
                if (!ok) continue;
                jobUndo.Undo();
                Assert.Equal("a", text.DefaultValue);
                // Nothing is left after one Undo, so both edits ("b" and "c") were a single step.
                Assert.False(jobUndo.CanUndo);
                jobUndo.Redo();
                Assert.Equal("c", text.DefaultValue);
                jobUndo.Undo();
            }
            // The Cancel round left no step on jobUndo either.
            Assert.False(jobUndo.CanUndo);
        }

        /// <summary>
        /// Fake page: OnNextFrom returns Allow, View is a fixed string the wizard's Content can be
        /// compared to, and its events are never raised.
        /// </summary>
        private class SourcePage : ISourceBindingPagePresenter
        {
            public bool Allow;
            public event DefaultActionEventHandler DefaultAction;
            public event SelectionEventHandler SelectionChanged;
            public object View { get { return "source page"; } }
            public ISourceBindingTableWizardPresenter Wizard { get; set; }
            public IJobService JobService { get; set; }
            public ITableNodeParameterPM InputParameter { get; set; }
            public ITableNodeParameterPM SourceParameter { get; set; }
            public ITableJobVariable SourceVariable { get; set; }
            public bool OnNextFrom() { return Allow; }
            public void Dispose() { }
        }

        [Fact]
        public void SourceBindingWizardStaysOnARefusedPageAndBindsInOneUndoableStep()
        {
            NodeStringParameter text;
            TableNodeParameter table;
            NodeActionEventArgs args = Inputs(out text, out table);
            var page = new SourcePage();
            container.RegisterInstance<ISourceBindingPagePresenter>(page);
            var sources = (SourceBindingPresenter)container.Resolve<ISourceBindingPresenter>();
            sources.JobService = args.JobService;
            // The "parameter" override passes the sink's table to the constructor of the resolved
            // table model.
            sources.InputParameter = container.Resolve<ITableNodeParameterPM>(new ParameterOverride("parameter", table));
            var wizard = (SourceBindingTableWizardPresenter)container.Resolve<ISourceBindingTableWizardPresenter>();
            wizard.UndoManager = jobUndo;
            wizard.InputParameter = (ITableNodeParameterPM)sources.InputParameter;

            // Allow is false, so Next stays on the page and OK is refused with a null
            // DialogResult.
            wizard.Next();
            wizard.ExecuteOKCommand();
            Assert.Null(wizard.DialogResult);
            Assert.Equal("source page", wizard.Content);

            page.Allow = true;
            // The flow has one output table, the source's OUT, so Sources holds exactly one entry.
            page.SourceParameter = (ITableNodeParameterPM)Assert.Single(sources.Sources);
            wizard.Next();
            wizard.ExecuteOKCommand();
            Assert.True(wizard.DialogResult);
            Assert.Same(page.SourceParameter.Parameter, table.SourceParameter);
            // Each input column is mapped to the source column of the same name in another case:
            // ID to id, CITY to city.
            Assert.Equal(new Dictionary<string, string> { { "ID", "id" }, { "CITY", "city" } }, table.ColumnMappings);

            // Binding and mappings were one undoable step, so one Undo clears both.
            jobUndo.Undo();
            Assert.Null(table.SourceParameter);
            Assert.Empty(table.ColumnMappings);

            page.SourceParameter = null;
            page.SourceVariable = new TableJobVariable("Cities");
            // A fresh wizard binds a job variable instead, as the page now offers no source
            // parameter.
            wizard = (SourceBindingTableWizardPresenter)container.Resolve<ISourceBindingTableWizardPresenter>();
            wizard.UndoManager = jobUndo;
            wizard.InputParameter = (ITableNodeParameterPM)sources.InputParameter;
            wizard.Next();
            wizard.ExecuteOKCommand();
            Assert.Same(page.SourceVariable, table.SourceVariable);
        }
    }
}
