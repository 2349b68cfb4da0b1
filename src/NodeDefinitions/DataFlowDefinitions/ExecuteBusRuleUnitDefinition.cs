/*
 * Registers the data-flow node that runs a business rule and can filter out records that fail it.
 * It sets the type code, display text, icons, Monitor category, ordering hints, native library and
 * help page.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    public class ExecuteBusRuleUnitDefinition : DataFlowUnitDefinition
    {
        public static String NODE_ID = "RULEEXEC";

        public ExecuteBusRuleUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Execute Business Rule";
            this.Description = "Executes a Business Rule and optionally filters out records that do not pass the rule";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/ExecuteBusRule16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/ExecuteBusRule24.png");
            this.Category = "Monitor";
            this.RequestedNodePosition = 6;
            this.RequestedCategoryPosition = 7;
            this.MFCDllName = "ArchExpression.dll";
            // Among the data-flow definitions shown, only this one also names a help page.
            this.HelpFile = "dfDMStd_BusRuleExec_DataJob.html";
        }
    }
}
