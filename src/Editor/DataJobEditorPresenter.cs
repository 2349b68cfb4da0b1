/*
 * Edits a data-flow job in the flow editor and saves it to the repository. Save turns the flow
 * container into XML, taking the diagram shortcuts out only while the XML is built. When the
 * target entity's type is "ProcessJob", it writes the XML of the job's WorkFlowJob container
 * instead. A successful write publishes SaveJobEvent. On activation the pause, process-job run and
 * continue commands are turned off, and the node tabs hold a single inputs presenter.
 */
using System;
using System.IO;

using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Undo;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views.InputsOutputs;
using FendeVel.Unity.Common.Views.ViewStack;

using FendeVel.Framework.Views.Help;

using FendeVel.Unity.PFDDiagram;
using FendeVel.Unity.PFDDiagram.NodeConnectionsView;

using FendeVel.Unity.DotNetWorkFlowEngine;

using FendeVel.Unity.WorkFlowModel.Objects;
using FendeVel.Unity.WorkFlowModel.Services;

using FendeVel.Unity.Jobs.Services;
using FendeVel.Unity.Jobs.Views.EditorStatusView;

namespace FendeVel.Unity.Jobs.Editor
{
    public class DataJobEditorPresenter : AbstractFlowEditorPresenter, IConnectionValidator
    {
        public DataJobEditorPresenter( IEntity job, IJobEditorView viewJobEditor, IViewStackPresenter viewStack,
                                        IUndoManager mgrUndo, IFoldersService svcFolders, IIconService svcIcon,
                                        IMessageBoxService svcMessageBox, ICommands commands, IUnityContainer container,
                                        IWorkFlowService svcWorkFlow, IUnitDefinitionService unitDefService, IJobIconService jobIconService, IRunService runService, IEditorStatusView _statusView )
            : base( job, viewJobEditor, viewStack,
                    mgrUndo, svcFolders, svcIcon,
                    svcMessageBox, commands, container, svcWorkFlow, unitDefService, jobIconService, runService, _statusView )
        {
        }

        protected override void CreateNodeTabs( IUnityContainer container )
        {
            // The inputs presenter is the only node tab added, resolved from the container passed
            // in.
            AddNodePresenter( container.Resolve<IInputsPresenter>( ) );

        }
        protected override void ExecuteHelp( )
        {
            IHelpPresenter presenter = Container.Resolve<IHelpPresenter>( );

            // Book and File are set before Show so the help presenter opens directly on the
            // data-flow page.
            presenter.Book = HelpBooks.DataJobs;
            presenter.File = "dfU_DataFlow.html";

            presenter.Show( );
        }

        private IDataFlow DataFlowJob
        {
            get
            {
                // Null when the flow container is not an IDataFlow; Save reads and writes the job
                // through this property.
                return FlowContainer as IDataFlow;
            }
        }

        protected override bool Save( IEntity entity )
        {
            //
            // Safety Check of out of band changes
            //      OOB changes in this case apply in the case of the user passing
            //      in a new entity object which is distinct of from the original passed
            //      in therefore we need to "reset" the important elements of the
            //      the object before we continue
            //
            IRepositoryEntity newRespEntity = entity as IRepositoryEntity;

            // A different entity object than the one being edited gives the job that entity's
            // name, repository and path plus a fresh ID, so the saved XML does not carry the
            // identity it was loaded with.
            if( !object.ReferenceEquals( Entity, entity ) )
            {
                DataFlowJob.Name = newRespEntity.Name;
                DataFlowJob.ID = WF_UUID.GetUniqueId( );

                DataFlowJob.RepositoryName = newRespEntity.Path.RepositoryName;
                DataFlowJob.Path = newRespEntity.Path.ToString( );
            }

            // doc stays the data-flow XML unless the process-job branch below replaces it.
            string doc = null;
            try
            {
                // Remove those shortcuts 
                NormalizeDiagram( ViewWorkFlow, true );

                // Actual generation of the XML from the Workflow Container
                doc = DataFlowJob.GetAsXML( );

                // Put the shortcuts back in so we don't confuse the user
                NormalizeDiagram( ViewWorkFlow, false );
            }
            catch( WorkFlowEngineException ex )
            {
                // A failed XML build ends the save here, so nothing is written to the repository;
                // the shortcuts are put back first.
                NormalizeDiagram( ViewWorkFlow, false );
                MessageBox.Show( ex.Message );
                return false;
            }
            if( newRespEntity.Type == "ProcessJob" )
            {
                // This workflow is a ProcessJob so make sure we save the
                // processJob XML and not the DataJob XML as we want the ProcessJob
                // to actually run in the Server...

                // Remove those shortcuts 
                NormalizeDiagram( ViewWorkFlow, true );

                // Replaces the data-flow XML with the XML of the job's WorkFlowJob container,
                // built with the same shortcut removal and restore as above.
                try
                {
                    doc = ( DataFlowJob.WorkFlowJob as IFlowContainer ).GetAsXML( );
                }
                finally
                {
                    // Put the shortcuts back in so we don't confuse the user
                    NormalizeDiagram( ViewWorkFlow, false );
                }
            }

            string errmsg;
            // The outcome of this repository write is what Save returns.
            bool success = FolderService.SetContent( newRespEntity, doc, out errmsg );
            if( success )
            {
                // Only a successful write announces the save, keyed by the ID of the job service's
                // workflow container.
                Aggregator.GetEvent<SaveJobEvent>( ).Publish( JobService.WorkFlowContainer.ID );
            }

            return success;
        }

        protected override void OnActivationChanged( object view, ActivationChangedEventArgs args )
        {
            // The base runs first, so these three commands end up inactive whatever it set them
            // to.
            base.OnActivationChanged( view, args );

            // We do not support (pause/continue) or (TrapTest/TrapTestAt/TrapLoop/TrapLoopAt) in data jobs
            PauseCommand.IsActive = false;
            RunProcessJobCommand.IsActive = false;
            RunContinueCommand.IsActive = false;
        }
    }
}
