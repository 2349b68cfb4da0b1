/*
 * Describes the SQL Execute step for the data-flow catalogue. The constructor fills the inherited
 * identity, display text, icons, category, ordering values and library name, and hands the Unity
 * container to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class SQLExecuteUnitDefinition
        :
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "ODBC_EXEC";

        #endregion

        #region Constructors

        public SQLExecuteUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            // Type takes its value from the static NODE_ID, so code can read the same identifier
            // without building an instance.
            this.Type = NODE_ID;
            this.Name = "SQL Execute";
            this.Description = "Constructs and executes any valid SQL statement (or series of statements";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/SQLExecute16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/SQLExecute24.png");
            this.Category = "Data Integration";

            this.RequestedNodePosition = 14;
            this.RequestedCategoryPosition = 3;

            this.MFCDllName = "ArchOdbc.dll";
        }

        #endregion
    }
}
