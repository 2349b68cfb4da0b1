/*
 * Drives the designer-side behaviour of data-flow steps: opening their property dialogs, showing
 * their summary lines and pushing output-field changes down to later steps. DefaultAction picks
 * the dialog path. A read-only view works on a throwaway copy of the flow. Macro-bearing steps can
 * use the advanced dialog, or the standard dialog with their macro cells restored afterwards.
 * After an accepted edit, displayOldDialog and PropagateFieldNameChanges compare output names from
 * before and after, ask the user to resolve dropped fields, and then walk successors through
 * DoChildInputFieldChange and InputFieldChange. Each edit is recorded as one compound undo step
 * made of EditPropertiesUndoable entries, built from flow snapshots taken before and after the
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using FendeVel.Unity.WorkFlowModel.Objects;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel;
using FendeVel.Unity.DotNetWorkFlowEngine;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.Jobs.Services;
using FendeVel.Unity.Jobs.Views.ConflictDialog;
using FendeVel.Unity.WorkFlowModel;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesDialog;
using System.Windows;
using FendeVel.Unity.Jobs.Views.AbstractUndoableDialog;
using FendeVel.Unity.DotNetCurVer.WorkFlowModel.BkupEngineCode;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{

    /// <summary>
    /// Unit definition shared by data-flow step types; the step-specific dialog and field handling
    /// comes from the IDFGUIItem that GetGUIItem resolves for each node.
    /// </summary>
    public class  DataFlowUnitDefinition : AbstractUnitDefinition, IDataFlowUnitDefinition
    {

        /// <summary>
        /// When true, DefaultAction asks how to edit a step whose parameters contain macro
        /// substitutions; when false, that question is skipped and the standard dialog opens with
        /// no macro restore.
        /// </summary>
        private bool _displayMacroSubstituteMessage;

        public DataFlowUnitDefinition(IUnityContainer container)
            : base(container)
        {
            // The macro question is on by default; callers can turn it off through the property.
            DisplayMacroSubstituteMessage = true;
        }

        protected override void PostSetType()
        {
            base.PostSetType();
            // A help file is assigned only for types listed in the help dictionary; other types
            // keep whatever HelpFile the base class set.
            if (DataFlowNodeHelpDictionary.HasHelpFileInDictionary(Type))
            {
                this.HelpFile = DataFlowNodeHelpDictionary.GetHelpFile(this.Type);
            }
        }

        public bool DisplayMacroSubstituteMessage
        {
            get
            {
                return _displayMacroSubstituteMessage;
            }
            set
            {
                _displayMacroSubstituteMessage = value;
            }
        }

        private INodeDefinition _NodeDefinition;
        /// <summary>
        /// Owns the held definition: assigning a different instance, including null, disposes the
        /// previous one, while assigning the same reference does nothing so it is not disposed
        /// while still in use.
        /// </summary>
        protected INodeDefinition NodeDefinition
        {
            get
            {
                return _NodeDefinition;
            }
            set
            {
                if (_NodeDefinition == value)
                    return;
                if (_NodeDefinition != null)
                    _NodeDefinition.Dispose();

                _NodeDefinition = value;
            }
        }

        /// <summary>
        /// Together with Type, used by GetGUIItem as the lookup key into the GUI plugin service.
        /// </summary>
        protected string MFCDllName { get; set; }

        protected INodeDefinition LoadNodeDefinition(string dllFileName)
        {
            return null;
        }

        /// <summary>
        /// Convenience overload that always asks the node for a refreshed GUI item.
        /// </summary>
        protected IDFGUIItem GetGUIItem(IDataFlowNode node)
        {
            return GetGUIItem(node, true);
        }

        /// <summary>
        /// Resolves the plugin definition from the owning container by MFCDllName and Type, then
        /// lets the node build or return its GUI item for it; bRefresh is passed straight through
        /// to the node.
        /// </summary>
        protected IDFGUIItem GetGUIItem(IDataFlowNode node, bool bRefresh)
        {
            return node.GetGuiItem(
                (INodeDefinition)OwningContainer.Resolve<IDFGuiPluginService>().FindDefinition(MFCDllName, Type),
                bRefresh);
        }

        /// <summary>
        /// After the base post-processing, gives the step's GUI item a chance to run its own
        /// post-processing step once execution ends.
        /// </summary>
        public override void DoExecutionPostProcessing(INode node, IUnityContainer container)
        {
            base.DoExecutionPostProcessing(node, container);
            IDataFlowNode dfNode = node as IDataFlowNode;
            IDFGUIItem nodeItem = GetGUIItem(dfNode);
            if (dfNode != null && nodeItem != null)
            {
                nodeItem.PostProcessing();
            }
        }

        /// <summary>
        /// Opens the advanced properties dialog and returns true when the user accepted it. While
        /// designing, the job service's undo manager is swapped for a fresh inner one so the
        /// dialog's edits collect separately. The presenter receives both managers. The finally
        /// block puts the outer manager back even if the dialog throws.
        /// </summary>
        public bool DisplayAdvancedProperties(INodeActionEventArgs args)
        {
            // The flowContainer and dfNode locals are not used further in this method.
            IFlowContainer flowContainer = args.Node.FlowContainer; //the flow for the node
            IDataFlowNode dfNode = args.Node as IDataFlowNode;
            IUndoManager outerUndo = args.JobService.UndoManager;

            IAdvancedPropertiesDialogPresenter presenter = args.JobContainer.Resolve<IAdvancedPropertiesDialogPresenter>();
            presenter.Owner = WindowHelper.GetParentWindow(args.VisualParent);
            presenter.Title = String.Format(Resources.AdvancedPropertiesDialogTitle, args.Node.Name);
            // Fixed dialog size of 700 by 350.
            presenter.Width = 700;
            presenter.Height = 350;

            bool result = false;
            try
            {
                if (args.EditorState == EditorState.Designing)
                {
                    IUndoManager innerUndo = new UndoManager();
                    presenter.OuterUndo = outerUndo;
                    presenter.InnerUndo = innerUndo;
                    // From here until the finally block, anything the job service records goes
                    // into innerUndo rather than the job's main history.
                    args.JobService.UndoManager = innerUndo;
                }

                presenter.DisplayArguments = args;
                result = presenter.Show();

                // Node details are refreshed only for an accepted dialog in design mode; in any
                // other editor state the result is just returned.
                if (result && args.EditorState == EditorState.Designing)
                {
                    args.JobService.UpdateDetailsForNode(args.NodePM);
                }
            }
            finally
            {
                args.JobService.UndoManager = outerUndo;
            }

            return result;
        }

        /// <summary>
        /// Entry point when a step is opened. With no GUI item it falls back to the base action. A
        /// non-editable node gets a read-only dialog on a flow copy. A node with macro
        /// substitutions (while the message is enabled) gets a three-way choice. Every other node
        /// goes straight to the standard dialog.
        /// </summary>
        public override bool DefaultAction(INodeActionEventArgs eventArgs)
        {
            IDataFlowNode node = eventArgs.Node as IDataFlowNode;
            // No refresh is requested here; only the presence of a GUI item is tested before
            // choosing a path.
            IDFGUIItem nodeItem = GetGUIItem(node, false);
            if (nodeItem == null)
            {
                return base.DefaultAction(eventArgs);
            }

            bool retVal = true;

            if (!eventArgs.IsEditable) //special case for disabled dialogs when the node is not editable in running mode
            {
                // Works on a copy so that anything done in the disabled dialog can never reach the
                // live flow; the copy is disposed in the finally block.
                IFlowContainer copyOfFlow = eventArgs.Node.FlowContainer.Copy();
                try
                {
                    IDataFlowNode dfNodeInCopyOfFlow = copyOfFlow.FindNode(node.ID) as IDataFlowNode;

                    //we may have override values that prevent them from being in the Node Parameters, 
                    //so make sure the copy of our node parameters matches the values currently displayed in the run care
                    if(eventArgs.EditorState == EditorState.Runtime && eventArgs.RunNodePM != null)
                    {
                        // At runtime, parameters on the copy are overwritten with the values shown
                        // in the run view, by parameter name, so the dialog shows the same values
                        // as that view; parameters with no matching run-time entry keep their
                        // design values.
                        foreach(INodeParameter parm in dfNodeInCopyOfFlow.InputParameters)
                        {
                            INodeParameterPM parmPM = eventArgs.RunNodePM.GetInputParameter(parm.Name);
                            if(parmPM != null)
                            {
                                parm.Values = parmPM.RunTimeValues;
                            }
                        }
                    }

                    IDFGUIItem guiItem = GetGUIItem(dfNodeInCopyOfFlow);
                    if (guiItem != null)
                    {
                        guiItem.DisplayProperties();
                    }
                }
                finally
                {
                    copyOfFlow.Dispose();
                    copyOfFlow = null;
                }

                // The read-only path always reports success and skips the macro and
                // standard-dialog handling below.
                return true;
            }

            IAEStepParameterSet parameterSet = node.ParameterSet;
            // Only reached for editable nodes; the question is asked only when macro substitution
            // is present and DisplayMacroSubstituteMessage is on.
            if (DisplayMacroSubstituteMessage && parameterSet.HasMacroSubstitution())
            {
                IList<Object> buttonLabels = new List<object>() {
                    Resources.DataFlowUnitDefinitionDefaultActionMacroButtonAdvanced,
                    Resources.DataFlowUnitDefinitionDefaultActionMacroButtonStandard,
                    Resources.DataFlowUnitDefinitionDefaultActionMacroButtonCancel
                    };
                IMessagePresenter messagePresenter = eventArgs.JobContainer.Resolve<IMessagePresenter>();
                messagePresenter.Icon = eventArgs.JobContainer.Resolve<IIconService>().GetSystemImage(System.Windows.MessageBoxImage.Question);
                messagePresenter.Text = Resources.DataFlowUnitDefinitionDefaultActionMacroMessage;
                messagePresenter.Title = String.Format(Resources.DataFlowUnitDefinitionDefaultActionMacroTitle, eventArgs.Node.Name);
                messagePresenter.ButtonsContents = buttonLabels;
                // Button indexes follow buttonLabels: 0 advanced (also the default), 1 standard, 2
                // cancel.
                messagePresenter.DefaultButton = 0;

                int clickedButton = messagePresenter.Show();
                if (clickedButton == 0)
                {
                    // The advanced dialog already refreshes details for args.NodePM; this
                    // refreshes them again through the presentation model looked up from the node.
                    if (DisplayAdvancedProperties(eventArgs))
                    {
                        eventArgs.JobService.UpdateDetailsForNode(eventArgs.JobService.GetNodePMByModel(node));
                    }
                }
                else if (clickedButton == 1)
                {
                    // Before the standard dialog runs, every cell of every parameter matrix is
                    // copied into a row-by-column string array, so displayOldDialog can write
                    // macro cells back afterwards; any other button result opens no dialog.
                    IList<string[,]> matrices = new List<string[,]>();
                    int matrixCount = parameterSet.GetParameterMatrixCount();
                    for (int i = 0; i < matrixCount; ++i)
                    {
                        IAEStepParameterMatrix matrix = parameterSet.GetParameterMatrix(i);
                        int rowCount = matrix.GetNumberOfRows();
                        int colCount = matrix.GetNumberOfColumns();

                        string[,] matrixObject = new string[rowCount, colCount];
                        for (int r = 0; r < rowCount; ++r)
                        {
                            for (int c = 0; c < colCount; ++c)
                            {
                                // GetValue takes the column first and the row second, while the
                                // array is indexed row first; displayOldDialog's SetValue uses the
                                // same column-then-row order.
                                matrixObject[r, c] = matrix.GetValue(c, r, false);
                            }
                        }

                        matrices.Add(matrixObject);
                    }

                    retVal = displayOldDialog(node, eventArgs.JobContainer, eventArgs.JobService, nodeItem, true, matrices);
                }
            }
            else
            {
                // No macros, or the message is turned off: standard dialog without any macro
                // restore.
                retVal = displayOldDialog(node, eventArgs.JobContainer, eventArgs.JobService, nodeItem, false, null);
            }

            return retVal;
        }

        //returns true if the properties dialog exited with an [OK] event (properties were changed)
        private bool displayOldDialog(IDataFlowNode node, IUnityContainer jobContainer, IJobService jobService, IDFGUIItem nodeItem, 
            bool bRestoreMacros, IList<string[,]> matrices)
        {
            // These stay null when the node has no successors, because nothing downstream could
            // depend on its output names.
            IList<string> priorOutputNames = null;
            IDictionary<string, int> priorOutputNamesMap = null;
            if (node.NumberOfSuccessorNodes > 0)
            {
                //we need to know output names from before the dialog in case we need to check and/or
                //update the input field names in successor nodes
                IAEStepOutputItems distinctOutputItems = node.EngineNode.GetDistinctOutputNames(false);
                // priorOutputNames keeps original casing; priorOutputNamesMap maps each uppercase
                // name to its position in priorOutputNames, so later checks
                // are case-insensitive while dialogs can still show the original spelling.
                priorOutputNames = new List<string>();
                priorOutputNamesMap = new Dictionary<string, int>();
                if (distinctOutputItems != null && distinctOutputItems.GetCount() > 0)
                {
                    for (int i = 0; i < distinctOutputItems.GetCount(); ++i)
                    {
                        string outputName = distinctOutputItems.GetOutputItem(i).GetName();
                        if (!String.IsNullOrEmpty(outputName))
                        {
                            priorOutputNames.Add(outputName);
                            // Dictionary.Add throws if two output names differ only in case, so
                            // the engine's distinct list is expected to be distinct ignoring case.
                            priorOutputNamesMap.Add(outputName.ToUpper(), priorOutputNames.Count - 1);
                        }
                    }
                }

            }

            IUndoManager undoManager = jobContainer.Resolve<IUndoManager>();
            // Snapshot of the whole flow before editing; it supplies the "before" nodes for undo
            // and is disposed straight away if the dialog is cancelled.
            IDataFlow copyOfOldFlow = node.DataFlow.Copy() as IDataFlow;

            var priorName = node.Name;

            // Keeps a reference to the parameter set from before the dialog; macro cells are
            // restored into this object.
            var oldParameterSet = node.ParameterSet;

            var result = nodeItem.DisplayProperties();
            if (result)
            {
                // Reloads the node from what the dialog wrote before any comparison of output
                // names is made.
                node.Refresh();

                if (bRestoreMacros)
                {
                    var parameterMatrixCount = oldParameterSet.GetParameterMatrixCount();
                    for (int matrixIndex = 0; matrixIndex < parameterMatrixCount; ++matrixIndex)
                    {
                        // Assumes the snapshot has at least as many matrices as the set has now,
                        // each indexed the same way.
                        var matrix = matrices[matrixIndex];
                        var parameterMatrix = oldParameterSet.GetParameterMatrix(matrixIndex);

                        for (int row = 0; row < matrix.GetLength(0); ++row)
                        {
                            for (int col = 0; col < matrix.GetLength(1); ++col)
                            {
                                var cell = matrix[row, col];
                                // A cell is restored only if it holds two "%%" markers. For
                                // "%%NAME%%" the first IndexOf gives 0 and the search from index 2
                                // finds 6, so the cell is written back. A value such as "50%%" has
                                // only one marker and is left as the dialog set it. Null cells are
                                // skipped.
                                var substitutionStart = cell == null ? -1 : cell.IndexOf("%%");
                                if (substitutionStart != -1 && cell.IndexOf("%%", substitutionStart + 2) != -1)
                                {
                                    parameterMatrix.SetValue(col, row, cell);
                                }
                            }
                        }
                    }
                }

                //get new output names in case we need to check and/or update the input field names in successor nodes
                List<IDataFlowNode> potentiallyChangedNodes = new List<IDataFlowNode>();
                if (node.NumberOfSuccessorNodes > 0)
                {
                    // Same collection as before the dialog, now giving the new outputs in original
                    // casing plus a map from uppercase name to position in outputNames.
                    IAEStepOutputItems distinctOutputItems = node.EngineNode.GetDistinctOutputNames(false);
                    IList<string> outputNames = new List<string>();
                    IDictionary<string, int> newOutputNamesMap = new Dictionary<string, int>();
                    if (distinctOutputItems != null && distinctOutputItems.GetCount() > 0)
                    {
                        for (int i = 0; i < distinctOutputItems.GetCount(); ++i)
                        {
                            string outputName = distinctOutputItems.GetOutputItem(i).GetName();
                            if (!String.IsNullOrEmpty(outputName))
                            {
                                outputNames.Add(outputName);
                                newOutputNamesMap.Add(outputName.ToUpper(), outputNames.Count - 1);
                            }
                        }
                    }

                    //for checking/propagating a field name change, we now need all descendant nodes (not just child nodes)
                    //needed here in case a node several levels of depth has a required input equal to an output field removed from an earlier node
                    HashSet<INode> allDescendants = new HashSet<INode>();
                    // All descendants, not just direct successors, are gathered so a step several
                    // levels down that reads a removed field is still detected.
                    GetAllDescendants(node, allDescendants);

                    // Maps each distinct uppercase input name used by any descendant to whether it
                    // was one of this node's outputs before the dialog.
                    Dictionary<string, bool> inputNamesMap = new Dictionary<string, bool>(); 
                    foreach (IDataFlowNode descendant in allDescendants)
                    {
                        IAEStepInputNames descendentInputNames = descendant.EngineNode.GetInputNames();
                        int inputCount = 0; 
                        if (descendentInputNames != null)
                        {
                            inputCount = descendentInputNames.GetCount();
                        }
                        for(int i = 0; i < inputCount; i++)
                        {
                            string inputFieldName = descendentInputNames.GetInputName(i);
                            if(inputFieldName != null)
                            {
                                inputFieldName = inputFieldName.ToUpper();
                                if(!inputNamesMap.ContainsKey(inputFieldName))
                                {
                                    if(priorOutputNamesMap.ContainsKey(inputFieldName))
                                    {
                                        inputNamesMap.Add(inputFieldName, true);
                                    }
                                    else
                                    {
                                        inputNamesMap.Add(inputFieldName, false);
                                    }
                                }
                            }
                        }
                    }

                    IList<string> missingInputFields = new List<string>(); //field names (uppercase version)
                    foreach(string inputName in inputNamesMap.Keys)
                    {
                        // A field is missing when a descendant reads it, this node produced it
                        // before, and it no longer produces it. Example: outputs were NAME and
                        // CITY, a descendant reads CITY, and the new outputs are NAME and TOWN;
                        // CITY is missing.
                        if(inputNamesMap[inputName] && !newOutputNamesMap.ContainsKey(inputName))
                        {
                            missingInputFields.Add(inputName);
                        }
                    }

                    if (missingInputFields.Count > 0)
                    {
                        IConflictDialogPresenter presenter = jobContainer.Resolve<IConflictDialogPresenter>();
                        foreach (string missingInput in missingInputFields)
                        {
                            // The conflict dialog lists each missing field under its original
                            // spelling.
                            presenter.FieldNames.Add(priorOutputNames[priorOutputNamesMap[missingInput]]);
                        }
                        foreach (string newOutputName in newOutputNamesMap.Keys)
                        {
                            // Offered replacements are only the outputs new in this edit, such as
                            // TOWN in the example above.
                            if (!priorOutputNamesMap.ContainsKey(newOutputName))
                            {
                                presenter.AvailableFields.Add(outputNames[newOutputNamesMap[newOutputName]]);
                            }
                        }

                        if (presenter.Show())
                        {
                            int resCount = presenter.Resolutions.Count;
                            for (int x = 0; x < resCount; ++x)
                            {
                                string newName = presenter.Resolutions[x].Resolution;
                                string oldName = presenter.Resolutions[x].FieldName;

                                if (!String.IsNullOrEmpty(newName))
                                { // not sure why it would ever not be populated, but the ui still allows it
                                    // The remove option (compared ignoring case) deletes the old
                                    // field downstream; any other answer is taken as the new name
                                    // to rename the old field to.
                                    if (String.Compare(newName, ConflictOptions.CONFLICT_REMOVE, true) == 0)
                                    {
                                        DoChildInputFieldChange(potentiallyChangedNodes, node, ArchitectItemChangeType.Delete, oldName, null, jobContainer);
                                    }
                                    else
                                    {
                                        DoChildInputFieldChange(potentiallyChangedNodes, node, ArchitectItemChangeType.Rename, newName, oldName, jobContainer);
                                        // A field used as a rename target is dropped from the map
                                        // so the loop below does not also announce it to
                                        // successors as an added field.
                                        newOutputNamesMap.Remove(newName.ToUpper());
                                    }
                                }
                            }
                        }
                    }

                    // Every output that is new and was not used to resolve a conflict is announced
                    // downstream as an Add.
                    foreach (string newOutputName in newOutputNamesMap.Keys)
                    {
                        if (!priorOutputNamesMap.ContainsKey(newOutputName))
                        {
                            DoChildInputFieldChange(potentiallyChangedNodes, node, ArchitectItemChangeType.Add, outputNames[newOutputNamesMap[newOutputName]], null, jobContainer);
                        }
                    }
                }

                if (nodeItem != null)
                {
                    nodeItem.Refresh();
                }

                // Snapshot after all downstream edits; it supplies the "after" nodes for redo.
                IDataFlow copyOfNewFlow = node.DataFlow.Copy() as IDataFlow;

                //create a single undo unit for all of the changes in this "Update Properties" event
                CompoundUndoable compoundUndoable = new CompoundUndoable("Undo Node Changes", "Redo Node Changes");
                undoManager.AddUndoable(compoundUndoable);

                IDataFlowNode newCopy = copyOfNewFlow.FindNode(node.ID) as IDataFlowNode;
                // The first entry covers the edited node itself; its unit definition is this
                // instance.
                undoManager.AddUndoable(new EditPropertiesUndoable(this, newCopy, copyOfOldFlow.FindNode(node.ID) as IDataFlowNode, node.ID, node.DataFlow));
                node.RefreshInputParameters();
                node.RefreshOutputParameters();
                // The OBJECT_CHANGED event carries the pre-edit flow copy, and PARAMETERS_CHANGED
                // follows once the parameters are refreshed.
                node.FireChangedEvent(new WFEventArgs(NodeEvents.OBJECT_CHANGED, null, null, copyOfOldFlow));
                node.FireChangedEvent(new WFEventArgs(NodeEvents.PARAMETERS_CHANGED, null, null));
                
                // Each descendant changed by propagation gets its own undo entry, built from the
                // same two flow snapshots, plus the same refresh and events as the edited node.
                foreach (IDataFlowNode changedNode in potentiallyChangedNodes)
                {
                    newCopy = copyOfNewFlow.FindNode(changedNode.ID) as IDataFlowNode;
                    IDataFlowUnitDefinition unitDef = jobContainer.Resolve<IUnitDefinitionService>().GetUnitDefinition(changedNode.NodeType) as IDataFlowUnitDefinition;
                    undoManager.AddUndoable(new EditPropertiesUndoable(unitDef, newCopy, copyOfOldFlow.FindNode(changedNode.ID) as IDataFlowNode, changedNode.ID, changedNode.DataFlow));
                    changedNode.RefreshInputParameters();
                    changedNode.RefreshOutputParameters();
                    changedNode.FireChangedEvent(new WFEventArgs(NodeEvents.OBJECT_CHANGED, null, null, copyOfOldFlow));
                    changedNode.FireChangedEvent(new WFEventArgs(NodeEvents.PARAMETERS_CHANGED, null, null));
                }

                // Counts nodes in the job whose name matches exactly (case-sensitive), including
                // this node, so a count above 1 means the dialog produced a duplicate; the name is
                // then put back to its value from before the dialog, in the redo snapshot too.
                var duplicateNames = jobService.GetAllNodes().Where(n => String.Equals(n.Name, node.Name)).Count();
                if (duplicateNames > 1)
                {
                    var msgBox = jobContainer.Resolve<IMessageBoxService>();
                    msgBox.Show(String.Format(Resources.NamePropertyMustBeUnique, node.Name), "Duplicate node name", MessageBoxButton.OK, MessageBoxImage.Error);
                    node.Name = priorName;
                    copyOfNewFlow.FindNode(node.ID).Name = priorName;
                }

                // Closes the compound step after the name check, so everything recorded since it
                // was added belongs to one undo.
                compoundUndoable.End();
            }
            else
            {
                copyOfOldFlow.Dispose();
                copyOfOldFlow = null;
            }

            return result;
        }

        /// <summary>
        /// Undo entry for one node's property edit. It keeps detached copies of the node from
        /// before and after, and finds the live node again by ID in the given flow, so it does not
        /// hold a reference to the live node object.
        /// </summary>
        private class EditPropertiesUndoable : AbstractUndoable
        {
            private IDataFlowUnitDefinition def;
            private IDataFlowNode newCopy, original;
            private string nodeID;
            private IDataFlow df;

            public EditPropertiesUndoable(IDataFlowUnitDefinition def, IDataFlowNode newCopy, IDataFlowNode original, string nodeID, IDataFlow df)
            {
                this.def = def; //left as a member variable in case we need this later for undo/redo of composite node dialogs
                this.newCopy = newCopy;
                this.original = original;
                this.nodeID = nodeID;
                this.df = df;
            }

            /// <summary>
            /// Restores input values and then general properties from the "before" copy, and tells
            /// listeners the node changed.
            /// </summary>
            public override void Undo()
            {
                var found = df.FindNode(nodeID);
                updateValues(found, original.InputParameters);
                found.SetProperties(original.GetProperties());
                found.FireChangedEvent(new WFEventArgs(NodeEvents.OBJECT_CHANGED, null, null));
            }

            /// <summary>
            /// Copies values only for parameters whose name exists on the live node; parameters
            /// found on just one side are left alone.
            /// </summary>
            private void updateValues(INode node, IList<INodeParameter> parameters)
            {
                foreach (INodeParameter param in parameters)
                {
                    INodeParameter newParam = node.GetInputParameter(param.Name);
                    if (newParam != null)
                    {
                        newParam.Values = param.Values;
                    }
                }
            }

            /// <summary>
            /// Same steps as Undo, but from the "after" copy.
            /// </summary>
            public override void Redo()
            {
                var found = df.FindNode(nodeID);
                updateValues(found, newCopy.InputParameters);
                found.SetProperties(newCopy.GetProperties());
                found.FireChangedEvent(new WFEventArgs(NodeEvents.OBJECT_CHANGED, null, null));
            }

            /// <summary>
            /// When the undo manager discards this entry, it disposes the flow containers that hold
            /// the copies.
            /// </summary>
            public override void Die()
            {
                base.Die();
                if (newCopy != null)
                {
                    newCopy.FlowContainer.Dispose();
                    newCopy = null;
                }
                if (original != null)
                {
                    original.FlowContainer.Dispose();
                    original = null;
                }
            }
        }

        /// <summary>
        /// Public entry for callers that already know a node's output names from before and after a
        /// change. It snapshots the flow, propagates the changes, and records undo entries only
        /// when some descendant actually changed.
        /// </summary>
        public void PropagateFieldNameChanges(Window owner, IDataFlowNode node, IList<string> beforeFieldNames, 
            IList<string> afterFieldNames, IUnityContainer container)
        {
            IDataFlow copyOfFlowBeforePropagation = node.DataFlow.Copy() as IDataFlow;
            IList<IDataFlowNode> updatedNodes = PropagateFieldNameChangesToDescendentNodes(owner,
                node, beforeFieldNames, afterFieldNames, container);
            if (updatedNodes.Count == 0)
            {
                copyOfFlowBeforePropagation.Dispose();
                return;
            }
            // Every changed node is taken to belong to the same flow as the first, so one snapshot
            // serves them all.
            IDataFlow copyOfFlowAfterPropagation = updatedNodes[0].DataFlow.Copy() as IDataFlow; //updated nodes should all be in the same flow
            IUndoManager undoManager = container.Resolve<IUndoManager>();
            CompoundUndoable compoundUndoable = new CompoundUndoable("Undo Field Changes", "Redo Field Changes");
            undoManager.AddUndoable(compoundUndoable);
            // try/finally makes sure the compound undo step is closed even if processing a node
            // throws.
            try
            {
                ProcessUpdatedNodes(updatedNodes, copyOfFlowBeforePropagation, copyOfFlowAfterPropagation, container);
            }
            finally
            {
                compoundUndoable.End();
            }
        }

        //returns the list of descendant nodes (not including the initiating node)
        //that were changed due to propagation of this field name change
        private IList<IDataFlowNode> PropagateFieldNameChangesToDescendentNodes(Window owner,
            IDataFlowNode node, IList<string> beforeFieldNames,
            IList<string> afterFieldNames, IUnityContainer container)
        {

            //use IDictionaries to store the lists in a case-insentive manner so the given names can be used (for undo/redo)
            IDictionary<string, string> beforeFieldsMap = new Dictionary<string, string>();
            foreach (string fieldName in beforeFieldNames)
            {
                // Keys are uppercase and values keep the given spelling; names in one list that
                // differ only in case make Add throw.
                beforeFieldsMap.Add(fieldName.ToUpper(), fieldName);
            }
            IDictionary<string, string> afterFieldsMap = new Dictionary<string, string>();
            foreach (string fieldName in afterFieldNames)
            {
                afterFieldsMap.Add(fieldName.ToUpper(), fieldName);
            }

            List<IDataFlowNode> changedNodes = new List<IDataFlowNode>();

            IList<string> addedOutputs = GetAddedOutputs(beforeFieldsMap, afterFieldsMap);

            IList<string> missingInputs = GetMissingInputs(node, beforeFieldsMap, afterFieldsMap);
            if (missingInputs.Count > 0)
            {
                IConflictDialogPresenter presenter = container.Resolve<IConflictDialogPresenter>();
                presenter.Owner = owner;
                // Missing fields and new outputs are passed in their original spelling, taken from
                // the maps' values.
                presenter.FieldNames.AddAll(missingInputs);
                presenter.AvailableFields.AddAll(addedOutputs);

                if (presenter.Show())
                {
                    foreach (IFieldResolution resolution in presenter.Resolutions)
                    {
                        if (!String.IsNullOrEmpty(resolution.Resolution))
                        { // not sure why it would ever not be populated, but the ui still allows it
                            if (String.Compare(resolution.Resolution, ConflictOptions.CONFLICT_REMOVE, true) == 0)
                            {
                                DoChildInputFieldChange(changedNodes, node, ArchitectItemChangeType.Delete, resolution.FieldName, null, container);
                            }
                            else
                            {
                                DoChildInputFieldChange(changedNodes, node, ArchitectItemChangeType.Rename, resolution.Resolution, resolution.FieldName, container);
                                // Removes the chosen replacement by exact string, so a field used
                                // for a rename is not also announced as an Add.
                                addedOutputs.Remove(resolution.Resolution);
                            }
                        }
                    }
                }
            }

            foreach (string fieldName in addedOutputs)
            {
                DoChildInputFieldChange(changedNodes, node, ArchitectItemChangeType.Add, fieldName, null, container);
            }

            return changedNodes;
        }

        /// <summary>
        /// Returns, in their given spelling, the names present after but not before. Example:
        /// before {NAME, CITY}, after {NAME, TOWN} gives [TOWN].
        /// </summary>
        private IList<string> GetAddedOutputs(IDictionary<string, string> beforeOutputs, IDictionary<string, string> afterOutputs)
        {
            IList<string> missingInputs = new List<string>();
            foreach (string fieldName in afterOutputs.Keys)
            {
                if (!beforeOutputs.ContainsKey(fieldName))
                {
                    missingInputs.Add(afterOutputs[fieldName]); //actual casing name
                }
            }
            return missingInputs;
        }

        /// <summary>
        /// Returns, in the "before" spelling and without duplicates, every name that was an output
        /// before, is gone afterwards, and is read by at least one descendant at any depth.
        /// </summary>
        private IList<string> GetMissingInputs(IDataFlowNode node, 
            IDictionary<string, string> beforeOutputs, IDictionary<string, string> afterOutputs)
        {
            HashSet<INode> allDescendants = new HashSet<INode>();
            GetAllDescendants(node, allDescendants);

            IList<string> missingInputs = new List<string>(); //uses actual casing names
            foreach (INode descendant in allDescendants)
            {
                IAEStepInputNames descendentInputNames = ((IDataFlowNode)descendant).EngineNode.GetInputNames();
                // A descendant with no input-name list contributes nothing.
                int inputCount = (descendentInputNames == null) ? 0 : descendentInputNames.GetCount();
                for (int x = 0; x < inputCount; ++x)
                {
                    string inputName = descendentInputNames.GetInputName(x);
                    if (inputName != null)
                    {
                        inputName = inputName.ToUpper();
                        if (beforeOutputs.ContainsKey(inputName) && !afterOutputs.ContainsKey(inputName) && !missingInputs.Contains(beforeOutputs[inputName]))
                        {
                            missingInputs.Add(beforeOutputs[inputName]); //actual casing name
                        }
                    }
                }
            }

            return missingInputs;
        }

        //copyOfFlowBeforePropagation and copyOfFlowAfterPropagation are for undo/redo
        private void ProcessUpdatedNodes(IList<IDataFlowNode> updatedNodes, IDataFlow copyOfFlowBeforePropagation,
            IDataFlow copyOfFlowAfterPropagation,  IUnityContainer container)
        {
            IUndoManager undoManager = container.Resolve<IUndoManager>();
            foreach (IDataFlowNode node in updatedNodes)
            {
                IDataFlowNode nodeBefore = copyOfFlowBeforePropagation.FindNode(node.ID) as IDataFlowNode;
                IDataFlowNode nodeAfter = copyOfFlowAfterPropagation.FindNode(node.ID) as IDataFlowNode;
                IDataFlowUnitDefinition unitDef = container.Resolve<IUnitDefinitionService>().GetUnitDefinition(node.NodeType) as IDataFlowUnitDefinition;
                undoManager.AddUndoable(new EditPropertiesUndoable(unitDef, nodeAfter, nodeBefore, node.ID, node.DataFlow));
                node.RefreshInputParameters();
                node.RefreshOutputParameters();
                node.FireChangedEvent(new WFEventArgs(NodeEvents.OBJECT_CHANGED, null, null, copyOfFlowBeforePropagation));
                node.FireChangedEvent(new WFEventArgs(NodeEvents.PARAMETERS_CHANGED, null, null));
            }
        }

        //makes a hash of ids for (non-duplicate) descendants of a given node
        private void GetAllDescendants(INode node, HashSet<INode> descendants)
        {
            foreach (INode childNode in node.Successors)
            {
                if (!descendants.Contains(childNode))
                {
                    descendants.Add(childNode);
                    GetAllDescendants(childNode, descendants);
                }
            }
        }

        //make a change to the input fields of descendant nodes
        private void DoChildInputFieldChange(List<IDataFlowNode> changedNodes, INode node, int nType, string fieldName, string oldFieldName, IUnityContainer container)
        {
            for (int s = 0; s < node.Successors.Count; s++)
            {
                IDataFlowNode sNode = node.Successors[s] as IDataFlowNode; //just for readability
                IDataFlowUnitDefinition unitDef = container.Resolve<IUnitDefinitionService>().GetUnitDefinition(sNode.NodeType) as IDataFlowUnitDefinition;
                int slot, input;
                // The connection's input index, not its slot, is what gets passed to
                // InputFieldChange as the slot argument.
                node.GetSuccessorSlot(s, out slot, out input);
                if (unitDef.InputFieldChange(sNode, nType, input, fieldName, oldFieldName))
                {
                    if (!changedNodes.Contains(sNode))
                    {
                        changedNodes.Add(sNode);
                    }
                    DoChildInputFieldChange(changedNodes, sNode, nType, fieldName, oldFieldName, container);
                }
            }
        }

        #region IDataFlowUnitDefinition Methods
        /// <summary>
        /// Returns up to two summary lines, the first two text lines of the GUI item, skipping
        /// empty ones; a non-data-flow node or one with no GUI item gives an empty list.
        /// </summary>
        public override IList<string> GetDetailsForNode(INode unitInstance)
        {
            IList<string> lines = new List<string>();

            IDataFlowNode dfNode = unitInstance as IDataFlowNode;
            if (dfNode != null)
            {
                IDFGUIItem nodeItem = GetGUIItem(dfNode);
                if (nodeItem != null)
                {
                    string text1 = nodeItem.GetTextLine(0);
                    string text2 = nodeItem.GetTextLine(1);
                    if (!String.IsNullOrEmpty(text1))
                    {
                        lines.Add(text1);
                    }
                    if (!String.IsNullOrEmpty(text2))
                    {
                        lines.Add(text2);
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Returns whether the node was changed by a field change from upstream. The node's
        /// input-field event is raised first in every case for a data-flow node. The GUI item then
        /// decides if there is one; if not, the default table handling below does.
        /// </summary>
        public bool InputFieldChange(INode unitInstance, int nType, int slot, string name, string oldName)
        {
            IDataFlowNode dfNode = unitInstance as IDataFlowNode;
            if (dfNode == null)
            {
                return false;
            }

            dfNode.FireInputFieldChanged(nType, slot, name, oldName);

            IDFGUIItem nodeItem = GetGUIItem(dfNode);
            if (nodeItem != null)
            {
                return nodeItem.InputFieldChange(nType, slot, name, oldName);
            }
            else
            {
                return HandleInputFieldChange(dfNode, nType, slot, name, oldName);
            }
        }

        /// <summary>
        /// Default handling when there is no GUI item. An Add changes nothing. Delete and Rename
        /// act on the row of the field-map table whose field name matches, and return false when no
        /// row matches.
        /// </summary>
        protected virtual bool HandleInputFieldChange(IDataFlowNode dfNode, int nType, int slot, string name, string oldName)
        {
            if (nType == ArchitectItemChangeType.Add)
            {
                return false; //no updates necessary
            }

            ITableNodeParameter additionalFieldsParameter = dfNode.GetInputParameter(ArchitectConstants.AE_STD_FIELD_MAP_NAME) as ITableNodeParameter;

            if (nType == ArchitectItemChangeType.Delete)
            {
                int rowIndex = FindInputFieldInAdditionalOutputs(additionalFieldsParameter, name);
                if (rowIndex == -1)
                {
                    return false;
                }
                // Deleting the row removes the deleted field from this step's mapped fields.
                additionalFieldsParameter.DeleteRow(rowIndex);
            }
            else if (nType == ArchitectItemChangeType.Rename)
            {
                int rowIndex = FindInputFieldInAdditionalOutputs(additionalFieldsParameter, oldName);
                if (rowIndex == -1)
                {
                    return false;
                }

                // Rename rewrites the field name, and the output name too only while it still
                // equals the old name. Example: a row with field CITY and output CITY renamed to
                // TOWN becomes TOWN/TOWN, but a row whose output was changed to Location keeps
                // Location.
                additionalFieldsParameter.SetDefaultValue(ArchitectConstants.AE_STD_PMCI_FIELDNAME, rowIndex, name);
                //also update the output field to match (default)
                string outputName = additionalFieldsParameter.GetDefaultValue(ArchitectConstants.AE_STD_PMCI_OUTPUTNAME, rowIndex);
                if (outputName == oldName)
                {
                    additionalFieldsParameter.SetDefaultValue(ArchitectConstants.AE_STD_PMCI_OUTPUTNAME, rowIndex, name);
                }
            }

            // Reached after a Delete or Rename has edited a row.
            return true;
        }

        /// <summary>
        /// Returns the index of the first row whose field-name column equals the name exactly,
        /// case-sensitive, or -1 if none matches.
        /// </summary>
        private int FindInputFieldInAdditionalOutputs(ITableNodeParameter additionalOutputs, string inputFieldName)
        {
            for (int i = 0; i < additionalOutputs.RowCount; ++i)
            {
                string fieldName = additionalOutputs.GetDefaultValue(ArchitectConstants.AE_STD_PMCI_FIELDNAME, i);
                if (fieldName == inputFieldName)
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

    }
}
