/*
 * Describes a catalogue entry for an external-program step. The constructor fills the inherited
 * identity, display text, icons, category, ordering values and library name, and passes the Unity
 * container to the base class.
 */
namespace FendeVel.Unity.Jobs.NodeDefinitions.DataFlowDefinitions
{
    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Jobs.Editor;
    using FendeVel.Unity.Common.Services;
        
    public class ExternalProgram_DelimitedInput_FixedWidthOutput_UnitDefinition 
        : 
        DataFlowUnitDefinition
    {
        #region Fields

        public static string NODE_ID = "EXT_DL_FW";

        #endregion

        #region Constructors

        public ExternalProgram_DelimitedInput_FixedWidthOutput_UnitDefinition(IUnityContainer container, IconService iconSvc)
            : base(container)
        {
            this.Type = NODE_ID;
            this.Name = "External Program (Delimited Input, Fixed Width Output)";
            this.Description = "Passes data fields into an STDIN from an executable outside of FendeVel products using a delimited text file. The node then takes data from the STDOUT from the executable and parses the file as a fixed-width text file";
            this.Icon16 = iconSvc.GetIconUri("NodesDataFlow/ExternalProgramDelimitedInputFixedWidthOutput16.png");
            this.Icon24 = iconSvc.GetIconUri("NodesDataFlow/ExternalProgramDelimitedInputFixedWidthOutput24.png");
            this.Category = "Utilities";

            // Both Utilities definitions shown request category position 9 and differ only in node
            // position: 15 for the Java Plugin and 19 here.
            this.RequestedNodePosition = 19;
            this.RequestedCategoryPosition = 9;

            this.MFCDllName = "ArchExtProj.dll";
        }

        #endregion
    }
}
