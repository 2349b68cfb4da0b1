/*
 * Defines the catalogue entry for the repository log data-flow step in the "Monitor" category,
 * setting every descriptive property of the base definition once at construction.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class RepositoryLogUnitDefinition : DataFlowUnitDefinition {
        public RepositoryLogUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            // Type takes the string NODE_ID holds at construction, so reassigning NODE_ID later
            // leaves Type unchanged on instances already built.
            Type = NODE_ID;
            Name = "Repository Log";
            Description = "Lists fields that are associated with the business rules that are defined in the current repository. This node is used by some FendeVel solutions";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/RepositoryLog16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/RepositoryLog24.png" );
            Category = "Monitor";
            RequestedNodePosition = 5;
            // This is the only "Monitor" definition here, with category position 7.
            RequestedCategoryPosition = 7;
            MFCDllName = @"ArchRepos.dll";
        }
        public static string NODE_ID = "ACCESS_REPOS_LOG"; 
    }
}
