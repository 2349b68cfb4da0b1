/*
 * Defines the catalogue entry for the distributed geocoding step, which hands geocode work to
 * another machine. The constructor fixes its display, icon, category, ordering and library values.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class DistributedGeocodingUnitDefinition : DataFlowUnitDefinition {
        public DistributedGeocodingUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "Distributed Geocoding";
            Description = "Offloads geocode processing to a machine other than the one running the current job";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/DistributedGeoCoding16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/DistributedGeoCoding24.png" );
            Category = "Enrichment";
            RequestedNodePosition = 11;
            // Category position 5 matches the other "Enrichment" definitions; node position 11 is
            // the highest of the three (4, 7, 11).
            RequestedCategoryPosition = 5;
            MFCDllName = @"ArchDistVerify.dll";
        }
        public static string NODE_ID = "DFC_GEOCODE"; 
    }
}
