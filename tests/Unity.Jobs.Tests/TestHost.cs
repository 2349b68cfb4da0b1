// Starts the module as the studio does, in a container of host stand-ins, and builds small flows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel;
using FendeVel.Unity.Jobs;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;

namespace Unity.Jobs.Tests
{
    static class TestHost
    {
        public static IUnityContainer Start()
        {
            IUnityContainer container = HostServices.RegisterStandIns(new UnityContainer());
            try
            {
                new JobsModule(container).Initialize();
            }
            catch (Exception e) when (e is FileNotFoundException || e is TypeLoadException)
            {
                // WPF is missing under Mono: only the views' registration, which comes last, stops.
            }
            // The container is returned even when Initialize stopped early, so tests still get
            // everything registered before the failure.
            return container;
        }

        /// <summary>
        /// Adds a node of the given type to the flow and attaches a field-map table parameter
        /// filled from the pairs.
        /// </summary>
        public static DataFlowNode Step(DataFlow flow, string id, string type, params string[] fieldOutputPairs)
        {
            var node = flow.Add(new DataFlowNode(id, id, type));
            var map = new TableNodeParameter(ArchitectConstants.AE_STD_FIELD_MAP_NAME,
                ArchitectConstants.AE_STD_PMCI_FIELDNAME, ArchitectConstants.AE_STD_PMCI_OUTPUTNAME);
            // The arguments are read two at a time, so ("A", "x", "B", "y") adds the rows A→x and
            // B→y, and the count must be even or the last index is out of range.
            for (int i = 0; i < fieldOutputPairs.Length; i += 2) map.AddRow(fieldOutputPairs[i], fieldOutputPairs[i + 1]);
            node.AddInputParameter(map);
            return node;
        }
    }

    /// <summary>
    /// One class stands in for every view interface the module's presenters resolve, and records
    /// only what the tests inspect.
    /// </summary>
    class FakeView : IView, IJobEditorView, FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties.IForkLoopIterationsView,
        FendeVel.Unity.Jobs.Views.JobOptions.IJobOptionsView,
        FendeVel.Unity.Jobs.Views.JobOptions.NewJobOptions.INewJobOptionsView,
        FendeVel.Unity.Jobs.Views.JobOptions.ExternalDataProviderOptions.IExternalDataProviderOptionsView,
        FendeVel.Unity.Jobs.Views.BreakpointsView.IBreakpointsView,
        FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.IInputsView,
        FendeVel.Unity.Jobs.Views.AdvancedPropertiesView.SourceBindingTable.IColumnMappingsView
    {
        public object Model { get; set; }
        /// <summary>
        /// Holds the removeShortcuts argument of each NormalizeDiagram call, in call order.
        /// </summary>
        public readonly List<bool> Normalized = new List<bool>();
        public void NormalizeDiagram(bool removeShortcuts) { Normalized.Add(removeShortcuts); }
        public event System.EventHandler Browse;
        public ICommands Commands { get; set; }
        /// <summary>
        /// Starts as an empty list, not null, so code that reads the selection before any Select
        /// sees nothing selected.
        /// </summary>
        public IList SelectedItems { get; set; } = new ArrayList();
        public event SelectionEventHandler SelectionChanged;
        public event DefaultActionEventHandler DefaultAction;
        public IList<INodeParameterPM> Parameters { get; set; }
        public INode Node { get; set; }
        public bool IsEditable { get; set; }
        public event DefaultValueShowEditorHandler DefaultValueDoubleClick;
        public event DefaultValueEditEndingHandler DefaultValueEditEnding;
        public void Dispose() { }
        /// <summary>
        /// Lets a test end an edit as the real view would, and raises nothing when no one has
        /// subscribed.
        /// </summary>
        public void EndEdit(string value) { DefaultValueEditEnding?.Invoke(this, new DefaultValueEventArgs(value)); }

        public void Select(params object[] items)
        {
            // The new list is stored before SelectionChanged is raised, so handlers that read
            // SelectedItems see the new selection.
            SelectedItems = new ArrayList(items);
            SelectionChanged?.Invoke(this, new SelectionEventArgs(SelectedItems));
        }
    }
}
