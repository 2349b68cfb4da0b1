/*
 * Describes the External Data Provider entry of the data-flow catalogue, placed in Data Inputs.
 * The constructor sets the inherited identity, display text, icons, category, ordering values and
 * library name, and passes the Unity container on to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class ExternalDataProviderUnitDefinition 
        : 
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "EXT_PROVIDER";

        #endregion

        #region Constructors

        public ExternalDataProviderUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "External Data Provider";
            this.Description = "Provides a landing point for source data that is external to the current job. Accepts source data from another job or from user input that is specified at runtime. Can be used as the first node in a data job that is called from another job. Can also be used as the first node in a data job that is deployed as a real-time data service";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/ExternalDataProvider16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/ExternalDataProvider24.png");
            this.Category = "Data Inputs";

            // Data Inputs uses category position 1 in both shown definitions of that category,
            // with node position 5 here and 14 for Document Conversion.
            this.RequestedNodePosition = 5;
            this.RequestedCategoryPosition = 1;

            this.MFCDllName = "ArchUtility.dll";
        }

        #endregion
    }
}
