/*
 * Defines the catalogue entry for the cluster comparison step, which reads a record ID and a
 * cluster number from a left and a right table. All base properties are fixed in the constructor.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class ClusterDiffUnitDefinition : DataFlowUnitDefinition {
        public ClusterDiffUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "Cluster Diff";
            // The escaped quotes keep left and right in quotation marks inside the description
            // text.
            Description = "Compares sets of clustered records by taking inputs from each of two tables that are referred to as a \"left\" and a \"right\" table. From each table, the node takes two inputs: a record ID field and a cluster number field";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/ClusterDiff16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/ClusterDiff24.png" );
            Category = "Entity Resolution";
            RequestedNodePosition = 5;
            // "Entity Resolution" appears only in this definition, with category position 6.
            RequestedCategoryPosition = 6;
            MFCDllName = @"ArchClusterDiff.dll";
        }
        public static string NODE_ID = "CLUSTERDIFF"; 
    }
}
