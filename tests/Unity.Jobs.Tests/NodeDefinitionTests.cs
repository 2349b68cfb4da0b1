/*
 * Tests the unit-definition catalogue that the module start fills: it must list each data-flow
 * definition class of the assembly once, plus the profile reference definition, and keep the
 * values each definition sets. Other tests drive single definitions: the standardization step's
 * handling of renamed and deleted input fields, the profile node's reference path and URL, and its
 * default action, which pushes an editable panel onto the view stack of the given container. The
 * ProfileNode helper builds the nodes these last tests need.
 */
using System;
using System.Linq;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views.ViewStack;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel.BkupEngineCode;
using FendeVel.Unity.Jobs.Editor.Profile;
using FendeVel.Unity.Jobs.NodeDefinitions;
using FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions;
using FendeVel.Unity.Jobs.NodeDefinitions.ProcessFlowDefinitions;
using FendeVel.Unity.Repository;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;
using Xunit;

namespace Unity.Jobs.Tests
{
    public class NodeDefinitionTests
    {
        private readonly IUnityContainer container = TestHost.Start();
        /// <summary>
        /// Resolved again on each read from the test's own container.
        /// </summary>
        private IUnitDefinitionService Catalogue { get { return container.Resolve<IUnitDefinitionService>(); } }

        [Fact]
        public void ModuleStartListsEveryNodeDefinitionOfTheAssembly()
        {
            Type[] types;
            // If some types fail to load, the types that did load are kept so the count can still
            // be checked.
            try { types = typeof(DataFlowUnitDefinition).Assembly.GetTypes(); }
            catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var expected = types
                .Where(t => t.IsSubclassOf(typeof(DataFlowUnitDefinition))).Concat(new[] { typeof(ProfileReferenceDefinition) }).ToList();

            Assert.Equal(25, expected.Count);
            Assert.All(expected, t => Assert.Single(Catalogue.UnitDefinitions, d => d.GetType() == t));
            // Every Type string in the catalogue must be unique, not just those of the expected
            // classes.
            Assert.Equal(Catalogue.UnitDefinitions.Count, Catalogue.UnitDefinitions.Select(d => d.Type).Distinct().Count());
        }

        [Fact]
        public void CatalogueKeepsTheValuesEachDefinitionSets()
        {
            IUnitDefinition std = Catalogue.GetUnitDefinition("STANDARDIZE");
            Assert.Equal("Standardization", std.Name);
            Assert.Equal("Quality", std.Category);
            Assert.Equal(5, std.RequestedNodePosition);
            Assert.Equal(4, std.RequestedCategoryPosition);
            Assert.Equal("pack://application:,,,/Unity.Images;component/Images/NodesDataFlow/Standardization16.png", std.Icon16.ToString());

            IUnitDefinition java = Catalogue.GetUnitDefinition("JAVA");
            Assert.Contains("Builds Data Management Studio jobs", java.Description);

            IUnitDefinition profile = Catalogue.GetUnitDefinition("PROFILE_NODE");
            Assert.Equal("Profile", profile.Name);
            Assert.Equal("Utilities", profile.Category);
            Assert.Equal("dfDMStd_CFProfileRef.html", profile.HelpFile);
            Assert.Equal("ProfileJob", profile.ReferenceObjectType);
            Assert.EndsWith("Nodes/ProfileReference24.png", profile.Icon24.ToString());
            Assert.EndsWith("NodesDataFlow/DocumentConversion16.png", Catalogue.GetUnitDefinition("UNSTRUCTURED_DATA_TEXT_EXTRACTION").Icon16.ToString());
        }

        [Fact]
        public void InputFieldChangeRenamesAndDeletesFieldMapRows()
        {
            var flow = new DataFlow();
            DataFlowNode step = TestHost.Step(flow, "B", "STANDARDIZE", "CITY", "CITY", "NAME", "FullName");
            var fired = 0;
            step.InputFieldChanged += (t, s, n, o) => fired++;
            var def = (IDataFlowUnitDefinition)Catalogue.GetUnitDefinition("STANDARDIZE");
            var map = (ITableNodeParameter)step.GetInputParameter(ArchitectConstants.AE_STD_FIELD_MAP_NAME);

            // Adding a field is not handled and returns false.
            Assert.False(def.InputFieldChange(step, ArchitectItemChangeType.Add, 0, "ZIP", null));
            Assert.True(def.InputFieldChange(step, ArchitectItemChangeType.Rename, 0, "TOWN", "CITY"));
            // Row 0's output name follows the rename to TOWN; renaming NAME to N changes row 1's
            // field name but leaves its output name FullName.
            Assert.Equal("TOWN", map.GetDefaultValue(ArchitectConstants.AE_STD_PMCI_OUTPUTNAME, 0));
            Assert.True(def.InputFieldChange(step, ArchitectItemChangeType.Rename, 0, "N", "NAME"));
            Assert.Equal("N", map.GetDefaultValue(ArchitectConstants.AE_STD_PMCI_FIELDNAME, 1));
            Assert.Equal("FullName", map.GetDefaultValue(ArchitectConstants.AE_STD_PMCI_OUTPUTNAME, 1));
            // Delete matches the name exactly, so "town" removes nothing and returns false, while
            // "TOWN" removes the row.
            Assert.False(def.InputFieldChange(step, ArchitectItemChangeType.Delete, 0, "town", null));
            Assert.True(def.InputFieldChange(step, ArchitectItemChangeType.Delete, 0, "TOWN", null));
            Assert.Equal(1, map.RowCount);
            // Five events over the five calls on the step, including the two that returned false.
            Assert.Equal(5, fired);
            // A node with no field map returns false.
            Assert.False(def.InputFieldChange(new WorkFlowNode("W", "W", "X"), ArchitectItemChangeType.Delete, 0, "N", null));
        }

        /// <summary>
        /// A null parameter gives a node with no input at all.
        /// </summary>
        private WorkFlowNode ProfileNode(WorkFlowJob job, INodeParameter parameter)
        {
            var node = job.Add(new WorkFlowNode("P", "P", "PROFILE_NODE"));
            if (parameter != null) node.AddInputParameter(parameter);
            return node;
        }

        [Fact]
        public void ProfileReferencePathComesFromAStringParameterThatIsNoResource()
        {
            var def = (ProfileReferenceDefinition)Catalogue.GetUnitDefinition("PROFILE_NODE");
            var job = new WorkFlowJob { RepositoryName = "Local" };

            // No parameter, a table parameter named PROFILE_URI, or a resource string all give no
            // path; an empty or unparseable string gives no URL.
            Assert.Null(def.GetReferencePath(ProfileNode(new WorkFlowJob(), null), container));
            Assert.Null(def.GetReferencePath(ProfileNode(new WorkFlowJob(), new TableNodeParameter("PROFILE_URI", "A")), container));
            Assert.Null(def.GetReferencePath(ProfileNode(new WorkFlowJob(), new NodeStringParameter("PROFILE_URI", "x:/a") { IsResource = true }), container));
            Assert.Null(def.GetReferencePathUrl(ProfileNode(new WorkFlowJob(), new NodeStringParameter("PROFILE_URI", "")), container));
            Assert.Null(def.GetReferencePathUrl(ProfileNode(new WorkFlowJob(), new NodeStringParameter("PROFILE_URI", "no path")), container));

            WorkFlowNode node = ProfileNode(job, new NodeStringParameter("PROFILE_URI", "Shared:/Profiles/Customers"));
            Assert.Equal("Shared:/Profiles/Customers", def.GetReferencePath(node, container));
            PathURL url = def.GetReferencePathUrl(node, container);
            // The path keeps its text, but the URL takes the repository name from the job
            // ("Local"), not from the path ("Shared"), and has the type ProfileJob.
            Assert.Equal("Local:/Profiles/Customers", url.ToString());
            Assert.Equal("ProfileJob", url.Type);
        }

        [Fact]
        public void ProfileDefaultActionShowsAnEditableProfilePanel()
        {
            var def = Catalogue.GetUnitDefinition("PROFILE_NODE");
            // JobContainer is the test's container, so the panel is pushed onto the view stack
            // resolved from it.
            var args = new NodeActionEventArgs { Node = ProfileNode(new WorkFlowJob(), null), JobContainer = container, IsEditable = true };

            Assert.True(def.DefaultAction(args));

            // Peek reads the panel the default action pushed last.
            var panel = (IProfileNodePresenter)((ViewStackPresenter)container.Resolve<IViewStackPresenter>()).Items.Peek();
            Assert.Equal("PROFILE_URI", panel.PathType);
            Assert.False(panel.ReadOnlyName);
            Assert.True(panel.ShowLocation);
            Assert.False(panel.ReadOnlyLocation);
        }
    }
}
