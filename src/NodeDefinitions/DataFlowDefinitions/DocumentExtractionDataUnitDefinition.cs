/*
 * Defines the catalogue entry for the document extraction step, which finds textual entities in
 * input text. The constructor sets every base property, including a help page.
 */
using System;
using FendeVel.Unity.Common.Services;
using Microsoft.Practices.Unity;
using RS = FendeVel.Unity.Jobs.Properties.Resources;

namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions {
    public class DocumentExtractionDataUnitDefinition : DataFlowUnitDefinition {
        /// <summary>
        /// Unlike the other definitions, this one has no icon service injected. IIconService is
        /// resolved from the container once for each icon, so it must be registered before this
        /// definition is built.
        /// </summary>
        public DocumentExtractionDataUnitDefinition( IUnityContainer container ) : base( container ) {
            Type = NODE_ID;
            Name = "Document Extraction";
            Description = "Identifies textual entities and their usage within a given text input";
            Icon16 = container.Resolve<IIconService>().GetIconUri( "NodesDataFlow/ContextualExtraction16.png" );
            Icon24 = container.Resolve<IIconService>().GetIconUri( "NodesDataFlow/ContextualExtraction24.png" );
            Category = "Quality";
            RequestedNodePosition = 14;
            RequestedCategoryPosition = 4;
            MFCDllName = @"ArchUnstructData.dll";
            HelpFile = "dfDMStd_CF_ContextualExtract.html";
        }
        public static string NODE_ID = "UNSTRUCTURED_DATA_ENTITY_EXTRACTION";
    }
}
