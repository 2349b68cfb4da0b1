/*
 * Describes the Address Verification (US/Canada) entry of the data-flow catalogue. The constructor
 * fills the inherited identity, display text, icons, category, ordering values and library name,
 * and passes the Unity container to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class AddressVerification_US_Canada_UnitDefinition
        :
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "ADDRESS_VERIFY";

        #endregion

        #region Constructors

        public AddressVerification_US_Canada_UnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Address Verification (US/Canada)";
            this.Description = "Verifies addresses from the US and Canada";
            // Icon paths are relative names handed to the injected IconService, which returns the
            // values stored in Icon16 and Icon24.
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/AddressVerificationUS16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/AddressVerificationUS24.png");
            this.Category = "Enrichment";

            this.RequestedNodePosition = 1;
            this.RequestedCategoryPosition = 5;

            this.MFCDllName = "ArchVerify.dll";
        }

        #endregion
    }
}
