/*
 * Registers the data-flow node that checks a city and state against the ZIP code. It sets the type
 * code, display text, both icon sizes, the Enrichment category, the ordering hints and the native
 * library that runs the node.
 */
using System;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    public class USCity_State_ZipValidationUnitDefinition : DataFlowUnitDefinition
    {
        /// <summary>
        /// Public, static and not read-only; the constructor copies its current value into Type.
        /// </summary>
        public static String NODE_ID = "CSZ_VALIDATE";

        public USCity_State_ZipValidationUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "US City/State/Zip Validation";
            this.Description = "Verifies that a city and state are correct for the ZIP code provided in the data input";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/CityStateZipVerificationUS16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/CityStateZipVerificationUS24.png");
            this.Category = "Enrichment";
            this.RequestedNodePosition = 6;
            this.RequestedCategoryPosition = 5;
            this.MFCDllName = "ArchVerify.dll";
        }
    }
}
