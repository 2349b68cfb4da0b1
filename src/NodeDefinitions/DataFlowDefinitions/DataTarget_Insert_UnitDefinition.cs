/*
 * Describes the Data Target (Insert) entry of the data-flow catalogue. The constructor sets the
 * inherited identity, display text, icons, category, ordering values and library name, and passes
 * the Unity container to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class DataTarget_Insert_UnitDefinition
        :
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "DEST_ODBC";

        #endregion

        #region Constructors

        public DataTarget_Insert_UnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Data Target (Insert)";
            this.Description = "Outputs data in a variety of data formats to a new data source (leaving your existing data as-is) or overwriting your existing data";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/DataTargetInsert16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/DataTargetInsert24.png");
            this.Category = "Data Outputs";

            this.RequestedNodePosition = 2;
            this.RequestedCategoryPosition = 2;

            // The SQL Execute definition sets the same library name, ArchOdbc.dll, so more than
            // one step type can name one library.
            this.MFCDllName = "ArchOdbc.dll";
        }

        #endregion
    }
}
