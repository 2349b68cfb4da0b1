/*
 * Toolbar control whose command set is stored as its data context, so bindings inside the control
 * reach the commands.
 */
#region Using directives

using System.Windows.Controls;
using FendeVel.Unity.Common.Commands;

#endregion  // Using directives.

namespace FendeVel.Unity.Jobs.Objects {
	/// <summary>
    /// Interaction logic for FlowNodeToolbar.xaml
	/// </summary>
	public partial class FlowNodeToolbar: System.Windows.Controls.UserControl,
        IFlowNodeToolbar
    {
        public FlowNodeToolbar()        
		{
			this.InitializeComponent();
		}

        public ICommands Commands
        {
            // Returns null when the data context holds something other than ICommands.
            get { return this.DataContext as ICommands; }
            set { this.DataContext = value; }
        }
    }
}
