/*
 * Describes the Java Plugin step for the data-flow catalogue. Unlike the other shown definitions,
 * its constructor also resolves the application information service from the container to build
 * its description text.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Common.Miscellaneous;
    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class JavaPluginUnitDefinition 
        : 
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "JAVA";

        #endregion

        #region Constructors

        public JavaPluginUnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Java™ Plugin";
            // The application name is read once, at construction, so the description does not
            // follow later changes to it. Construction fails if the container cannot resolve
            // IApplicationInformationService.
            this.Description = "Builds " + container.Resolve<IApplicationInformationService>().ApplicationName + " jobs that leverage existing Java code or communicate with existing Java-based systems";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/JavaPlugin16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/JavaPlugin24.png");
            this.Category = "Utilities";

            this.RequestedNodePosition = 15;
            this.RequestedCategoryPosition = 9;

            this.MFCDllName = "ArchJava.dll";
        }

        #endregion
    }
}
