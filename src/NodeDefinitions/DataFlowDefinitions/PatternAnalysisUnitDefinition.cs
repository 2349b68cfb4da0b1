/*
 * Defines the catalogue entry for the pattern analysis step in the "Profile" category, setting all
 * base properties once in the constructor.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class PatternAnalysisUnitDefinition : DataFlowUnitDefinition {
        public PatternAnalysisUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "Pattern Analysis";
            Description = "Looks for patterns in a data source";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/PatternAnalysis16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/PatternAnalysis24.png" );
            Category = "Profile";
            RequestedNodePosition = 2;
            RequestedCategoryPosition = 8;
            // This uses the same native library name as the Standardization definition, so both
            // steps name one library.
            MFCDllName = @"ArchBlueFusion.dll";
        }
        public static string NODE_ID = "PATTERN"; 
    }
}
