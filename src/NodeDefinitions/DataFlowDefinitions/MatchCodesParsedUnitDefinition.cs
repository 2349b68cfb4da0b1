/*
 * Describes the Match Codes (Parsed) step for the data-flow catalogue. The constructor sets the
 * inherited identity, text, icons, category, ordering values and library name, and gives the
 * container to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class MatchCodesParsedUnitDefinition 
        : 
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "MATCHPARSED";

        #endregion

        #region Constructors

        public MatchCodesParsedUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Match Codes (Parsed)";
            this.Description = "Specifies the duplicate records identified with your match criteria for parsed data";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/MatchCodesParsed16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/MatchCodesParsed24.png");
            this.Category = "Entity Resolution";

            this.RequestedNodePosition = 2;
            // The shown definitions that share a category also share one category position;
            // Utilities, for example, uses 9 in two files. A new Entity Resolution step would
            // therefore match this 6.
            this.RequestedCategoryPosition = 6;

            this.MFCDllName = "ArchBlueFusion.dll";
        }

        #endregion
    }
}
