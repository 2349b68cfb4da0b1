/*
 * Defines the catalogue entry for the standardization step, which turns similar values into one
 * form, such as full names in place of initials. All base properties are set once in the
 * constructor.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    public class StandardizationUnitDefinition : DataFlowUnitDefinition
    {
        public StandardizationUnitDefinition( IUnityContainer container, IconService iconSvc ) : base( container )
        {
            this.Type = NODE_ID;
            this.Name = "Standardization";
            this.Description = "Makes similar items the same. Examples of standardization are correcting misspellings (Mary instead of Mmary), using full company names instead of initials (International Business Machines instead of IBM), and using consistent naming conventions for states (North Dakota instead of ND)";
            this.Icon16 = iconSvc.GetIconUri( "NodesDataFlow/Standardization16.png" );
            this.Icon24 = iconSvc.GetIconUri( "NodesDataFlow/Standardization24.png" );
            this.Category = "Quality";
            this.RequestedNodePosition = 5;
            // This shares category "Quality" and category position 4 with document extraction
            // (node positions 5 and 14 differ).
            this.RequestedCategoryPosition = 4;
            // This is the same native library name as pattern analysis, so both steps name one
            // library.
            this.MFCDllName = @"ArchBlueFusion.dll";
        }

        /// <summary>
        /// Type is copied from this static field when the constructor runs; changing it later does
        /// not update instances already built.
        /// </summary>
        public static string NODE_ID = "STANDARDIZE";
    }
}
