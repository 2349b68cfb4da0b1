using System.Collections.Generic;
using System.Linq;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views.InputsOutputs;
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
        private MessageBoxService Messages { get { return (MessageBoxService)container.Resolve<IMessageBoxService>(); } }

        [Fact]
        public void ParameterNameDialogRefusesEmptyAndExistingNames()
        {
            var dialog = container.Resolve<IParameterNameDialogPresenter>();
            var node = new WorkFlowJob().Add(new WorkFlowNode("N", "N", "T"));
            node.AddInputParameter(new NodeStringParameter("Total", "1"));
            dialog.Node = node;
            var ok = (AbstractDialogPresenter)dialog;

            foreach (string refused in new[] { "", "total" })
            {
                dialog.Text = refused;
                ok.ExecuteOKCommand();
                Assert.Null(ok.DialogResult);
            }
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

            ok.ExecuteOKCommand();
            Assert.Null(ok.DialogResult);
            Assert.Single(Messages.Shown);

            dialog.Text = "KEY";
            ok.ExecuteOKCommand();
            Assert.True(ok.DialogResult);
        }

        private class SourcePM : ITableNodeParameterPM
        {
            public string Name { get; set; }
            public INode Owner { get; set; }
            public INodeParameter Parameter { get; set; }
            public IList<string> RunTimeValues { get; set; }
            public void DisplayRunTimeValue() { }
        }

        private class Wizard : ISourceBindingTableWizardPresenter
        {
            public INodeParameterPM SourceParameter { get; set; }
            public ITableJobVariable SourceVariable { get; set; }
            public IDictionary<string, string> Mappings { get; set; }
        }

        [Fact]
        public void ColumnMappingsPageRefreshesOnceClearsOnANewSourceAndHandsMappingsOn()
        {
            var page = container.Resolve<IColumnMappingsPagePresenter>();
            var source = new TableNodeParameter("SRC", "id", "Name");
            var wizard = new Wizard { SourceParameter = new SourcePM { Parameter = source } };
            page.Wizard = wizard;
            page.InputParameter = new TableNodeParameter("IN", "ID", "CITY");

            page.OnNextTo();
            page.OnFinish();
            Assert.Equal("id", wizard.Mappings["ID"]);

            page.OnNextTo();
            Assert.Single(wizard.Mappings);

            wizard.SourceParameter = new SourcePM { Parameter = new TableNodeParameter("OTHER", "ID") };
            page.OnNextTo();
            Assert.Empty(wizard.Mappings);

            page.UndoManager.AddUndoable(new CompoundUndoable("u", "r"));
            Assert.True(page.OnBackFrom());
            Assert.False(page.UndoManager.CanUndo);
        }

        [Fact]
        public void SourceBindingPageRelaysEventsUntilDisposed()
        {
            var wrapped = new FakeSourceBindingPresenter();
            container.RegisterInstance<ISourceBindingPresenter>(wrapped);
            var page = container.Resolve<ISourceBindingPagePresenter>();
            var senders = new List<object>();
            page.DefaultAction += (s, e) => senders.Add(s);
            page.SelectionChanged += (s, e) => senders.Add(e.SelectedItems[0]);

            wrapped.Raise("row");
            Assert.Equal(new object[] { wrapped, "row" }, senders);

            page.Dispose();
            Assert.False(wrapped.HasHandlers);
            Assert.True(wrapped.Disposed);
        }
    }
}
