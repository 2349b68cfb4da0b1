/*
 * Defines the catalogue entry for the city, state and ZIP Code lookup step, filling the base
 * definition's display, icon, category, ordering and library properties in the constructor.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class USCity_State_ZipLookupUnitDefinition : DataFlowUnitDefinition {
        public USCity_State_ZipLookupUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "US City/State/Zip Lookup";
            Description = "Looks up either the city or state by the ZIP Code or the ZIP Code by city and state";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/CityStateZipLookupUS16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/CityStateZipLookupUS24.png" );
            Category = "Enrichment";
            RequestedNodePosition = 7;
            // Category position 5 matches the other two "Enrichment" definitions here, address
            // verification and distributed geocoding, whose node positions are 4 and 11 against
            // this one's 7.
            RequestedCategoryPosition = 5;
            MFCDllName = @"ArchVerify.dll";
        }
        public static string NODE_ID = "CSZ_LOOKUP"; 
    }
}
