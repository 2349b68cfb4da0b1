/*
 * Defines the catalogue entry for the safe string encode/decode data-flow step. Its display, icon,
 * category, ordering and library values are fixed in the constructor, with icons resolved through
 * the injected icon service.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class SafeStringEncode_DecodeUnitDefinition : DataFlowUnitDefinition {
        public SafeStringEncode_DecodeUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container ) {
            // Type copies the static NODE_ID, which is already initialized when any instance
            // constructor runs.
            Type = NODE_ID;
            Name = "Safe String Encode/Decode";
            Description = "Makes the string safe for use in SQL statements, FTP transmissions, and other tasks by removing punctuation, spaces, and non-ASCII characters";
            Icon16 = iconSvc.GetIconUri( "NodesDataFlow/SafeStringEncodeDecode16.png" );
            Icon24 = iconSvc.GetIconUri( "NodesDataFlow/SafeStringEncodeDecode24.png" );
            Category = "Utilities";
            RequestedNodePosition = 16;
            RequestedCategoryPosition = 9;
            // No HelpFile is assigned here; only three of the twelve node definitions here set
            // one.
            MFCDllName = @"ArchUtility.dll";
        }
        public static string NODE_ID = "BASE36"; 
    }
}
