/*
 * Registers the data-flow node that standardizes data already split into parts. It sets the type
 * code, display text, icons, Quality category, ordering hints and the native library that does the
 * work.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    public class Standardization_Parsed_UnitDefinition : DataFlowUnitDefinition
    {
        public static String NODE_ID = "STDZPARSED";

        public Standardization_Parsed_UnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Standardization (Parsed)";
            this.Description = "Performs standardization on data that has already been parsed into its constituent parts";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/StandardizationParsed16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/StandardizationParsed24.png");
            this.Category = "Quality";
            // Node position 6 within the category; the category itself asks for position 4.
            this.RequestedNodePosition = 6;
            this.RequestedCategoryPosition = 4;
            this.MFCDllName = "ArchBlueFusion.dll";
        }
    }
}
