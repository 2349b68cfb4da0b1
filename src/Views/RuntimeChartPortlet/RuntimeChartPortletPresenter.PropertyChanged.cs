/*
 * Supplies the INotifyPropertyChanged part of the portlet presenter. The Node_info setter in the
 * other part of the partial class calls FirePropertyChanged so that bindings re-read the text.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Xps;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Services.Job;
using System.Windows.Forms.DataVisualization.Charting;

namespace FendeVel.Unity.Jobs.Views.RuntimeChartPortlet {
	public partial class RuntimeChartPortletPresenter : UserControl, IRuntimeChartPortletPresenter, INotifyPropertyChanged {
		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null check covers the case where nothing has subscribed yet, when invoking the event
		/// would throw.
		/// </summary>
		private void FirePropertyChanged( string name ) {
			if( PropertyChanged != null ) {
				PropertyChanged( this, new PropertyChangedEventArgs( name ) );
			}
		}

		#endregion
	}
}
