/*
 * Code-behind for a WPF control showing one numeric text box, whose Model property simply reads
 * and writes the control's DataContext.
 */
using System.Windows.Controls;


namespace FendeVel.Unity.Jobs.Editor.ForkLoop.ForkLoopProperties
{
	public partial class ForkLoopIterationsView : UserControl, IForkLoopIterationsView
	{
		public ForkLoopIterationsView()
		{
			// Loads the markup that creates the numeric box, so it must run before the control is
			// shown.
			InitializeComponent();
		}


		#region IView Members

		public object Model
		{
			get { return this.DataContext; }
			set { this.DataContext = value;}
		}

		#endregion
	}
}
