/*
 * Defines the catalogue entry for the updating data target step, which writes output and can
 * update existing data. Its display, icon, category, ordering and library values are fixed at
 * construction.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class DataTarget_Update_UnitDefinition : DataFlowUnitDefinition {
        public DataTarget_Update_UnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "Data Target (Update)";
            Description = "Outputs data in a variety of data formats and allows for updating existing data";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/DataTargetUpdate16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/DataTargetUpdate24.png" );
            Category = "Data Outputs";
            // Node position 1 and category position 2 are the lowest ordering values among all the
            // node definitions here.
            RequestedNodePosition = 1;
            RequestedCategoryPosition = 2;
            MFCDllName = @"ArchOdbc.dll";
        }
        public static string NODE_ID = "DEST_UPDATEODBC"; 
    }
}
