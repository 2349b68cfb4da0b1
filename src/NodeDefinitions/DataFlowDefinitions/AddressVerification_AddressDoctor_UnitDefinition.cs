/*
 * Defines the catalogue entry for the world address verification step. The constructor sets the
 * display text, icons from the icon service, category, ordering, native library and help page.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class AddressVerification_AddressDoctor_UnitDefinition : DataFlowUnitDefinition {
        public AddressVerification_AddressDoctor_UnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            Type = NODE_ID;
            Name = "Address Verification (World 2)";
            Description = "Address Verification using the Address Doctor 5 plugin";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/AddressVerificationGlobal16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/AddressVerificationGlobal24.png" );
            Category = "Enrichment";
            RequestedNodePosition = 4;
            // This is in "Enrichment" with category position 5, like the lookup and geocoding
            // definitions; its node position 4 is the lowest of the three (4, 7, 11).
            RequestedCategoryPosition = 5;
            MFCDllName = @"ArchVerifyAdDoctor.dll";
            // Only three of the twelve node definitions here assign HelpFile: this one, the remote
            // function call one and the document extraction one.
            HelpFile = "dfDMStd_PFEnrich_AddVerWorld2.html";
        }
        public static string NODE_ID = "VERIFY_WORLD2"; 
    }
}
