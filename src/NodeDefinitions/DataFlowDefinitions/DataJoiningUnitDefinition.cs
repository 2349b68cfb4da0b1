/*
 * Defines the catalogue entry for the data joining step, which combines two data sets. The
 * constructor sets the name, description, icons from the icon service, category, ordering and
 * native library name.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class DataJoiningUnitDefinition : DataFlowUnitDefinition {
        public DataJoiningUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            // Type takes the static NODE_ID value at construction time.
            Type = NODE_ID;
            Name = "Data Joining";
            Description = "Combines two data sets so that the records of one, the other, or both data sets are used as the basis for the resulting data set. The data joining process is similar to SQL joins";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/DataJoining16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/DataJoining24.png" );
            Category = "Data Integration";
            RequestedNodePosition = 4;
            // This shares category "Data Integration" and category position 3 with the remote
            // function call definition; their node positions are 4 and 20.
            RequestedCategoryPosition = 3;
            MFCDllName = @"ArchJoinSort.dll";
        }
        public static string NODE_ID = "JOIN"; 
    }
}
