/*
 * Defines the catalogue entry for the remote function call data-flow step. The constructor fills
 * every descriptive property of the base definition once, and takes both icon URIs from the
 * injected icon service.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class SAPRemoteFunctionCallUnitDefinition : DataFlowUnitDefinition {
        public SAPRemoteFunctionCallUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            // NODE_ID is static, so it is initialized before any instance constructor runs, and
            // Type always receives its current value.
            Type = NODE_ID;
            Name = "SAP Remote Function Call";
            Description = "Provides access to SAP data and metadata in the context of a data job";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/SAPRemoteFunctionCall16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/SAPRemoteFunctionCall24.png" );
            Category = "Data Integration";
            RequestedNodePosition = 20;
            // Category position 3 matches the Data Joining definition, which shares the "Data
            // Integration" category; the node positions of the two differ (20 here, 4 there).
            RequestedCategoryPosition = 3;
            MFCDllName = @"ArchSaprfc.dll";
            HelpFile = "dfDMStd_CF_SAP_Remote.html";
        }
        public static string NODE_ID = "SAPRFC_PLUGIN"; 
    }
}
