/*
 * Registers the data-flow node that reports duplicate records found by match criteria. It sets the
 * type code, display text, icons, the Data Outputs category, ordering hints and the native library
 * behind it.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    public class MatchReportUnitDefinition : DataFlowUnitDefinition
    {
        public static String NODE_ID = "SQLITE_MATCHREPORT";

        public MatchReportUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Match Report";
            this.Description = "Produces a report listing the duplicate records identified with your match criteria. Then, view the report with the Match Report Viewer";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/MatchReport16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/MatchReport24.png");
            this.Category = "Data Outputs";
            // Ordering hints: seventh node within its category, with the category at position 2.
            this.RequestedNodePosition = 7;
            this.RequestedCategoryPosition = 2;
            this.MFCDllName = "ArchSqlite.dll";
        }
    }
}
