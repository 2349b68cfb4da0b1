/*
 * Describes the Document Conversion entry of the data-flow catalogue. Unlike the other shown
 * definitions, it gets the icon service from the container instead of through its constructor, and
 * it also names a help page.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class DocumentConverterDataUnitDefinition
        :
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "UNSTRUCTURED_DATA_TEXT_EXTRACTION";

        #endregion

        #region Constructors

        public DocumentConverterDataUnitDefinition(IUnityContainer container)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "Document Conversion";
            this.Description = "Performs the document conversion necessary to obtain UTF-8 encoded text for different document types";
            // Resolve is called once for each icon, and construction fails if the container has no
            // IIconService registration.
            this.Icon16 = container.Resolve<IIconService>().GetIconUri("NodesDataFlow/DocumentConversion16.png");
            this.Icon24 = container.Resolve<IIconService>().GetIconUri("NodesDataFlow/DocumentConversion24.png");
            this.Category = "Data Inputs";

            this.RequestedNodePosition = 14;
            this.RequestedCategoryPosition = 1;

            this.MFCDllName = "ArchUnstructData.dll";
            // Among the shown definitions, only this one sets HelpFile.
            this.HelpFile = "dfDMStd_PFInput_DocConver.html";
        }

        #endregion
    }
}
