/*
 * Shows a job's run times as a drill-down pie chart in a right-side portlet. The constructor
 * builds a flat list of node timings in which ContainedIn names each node's parent (null at top
 * level), indexes them by key, seeds the breadcrumb trail with a root entry and draws the top
 * level. A slice click looks up its key and redraws that node's children, adding a crumb; a crumb
 * click trims the trail after that crumb and redraws its level. Each RenderPieChart call rebuilds
 * the chart and the Node_info text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Services.Job;
using System.Collections.ObjectModel;
using System.Windows.Forms.DataVisualization.Charting;
using Color = System.Drawing.Color;

namespace FendeVel.Unity.Jobs.Views.RuntimeChartPortlet {
	public partial class RuntimeChartPortletPresenter : UserControl, IRuntimeChartPortletPresenter {
		/// <summary>
		/// Holds every timed node in one flat list; each render filters it by ContainedIn to get
		/// one level's slices.
		/// </summary>
		private IList<INodeInfo> _runList;
		private INodeInfo _jobInfo;
		/// <summary>
		/// Holds the trail of drilled levels with the root at index 0. The view gets this same
		/// instance in the constructor, and as an ObservableCollection it reports each add and
		/// remove.
		/// </summary>
		private ObservableCollection<INodeInfo> _breadCrumbList =null;
		private string _node_info;
		#region RuntimeChartPortletPresenter()
		public RuntimeChartPortletPresenter( IRuntimeChartPortletView view, IEventAggregator eventAggregator ) {
			Header = "Last Run time unavailable";
			View = view;
			_nodesDict = new Dictionary<String, INodeInfo>();

			_breadCrumbList = new ObservableCollection<INodeInfo>();
			View.BreadCrumbList = this.BreadCrumbList;
			_jobInfo = new NodeInfo("Job1", "", "", null,null,"", 0);
			_jobInfo.IsRootJob = true;
			// Index 0 holds the root; later code treats only indexes above 0 as drilled levels.
			_breadCrumbList.Add(_jobInfo);
			
			View.Model = this;
			View.SliceSelected += HandleSliceSelectionEvent;
			View.BreadCrumbSelected += HandleBreadCrumbSelectedEvent;

			// Hard-coded timings in three levels: four nodes with ContainedIn null, four inside
			// "1_Node4_Outer_Step" and three inside "2_OS_Node4_Outer_Step".
			_runList = new List<INodeInfo>();
			INodeInfo n = new NodeInfo("1_Node1", "DataFlow","Data Flow", null,null,null,1200);
			_runList.Add(n);
			_nodesDict.Add("1_Node1", n);
			 n = new NodeInfo("1_Node2", "DataFlow", "Data Flow", null, null, null, 1000);
			 _runList.Add(n);
			 _nodesDict.Add("1_Node2", n);
			 n = new NodeInfo("1_Node3", "DataFlow", "Data Flow", null, null, null, 1201);
			 _runList.Add(n);
			 _nodesDict.Add("1_Node3", n);
			 n = new NodeInfo("1_Node4_Outer_Step", "DataFlow", "Data Flow", null, null, null, 1001);
			 _runList.Add(n);
			 _nodesDict.Add("1_Node4_Outer_Step", n);

			 n = new NodeInfo("2_OS_Node1", "DataFlow", "Data Flow", null, null, "1_Node4_Outer_Step", 1000);
			 _runList.Add(n);
			 _nodesDict.Add("2_OS_Node1", n);
			 n = new NodeInfo("2_OS_Node2", "DataFlow", "Data Flow", null, null, "1_Node4_Outer_Step", 1201);
			 _runList.Add(n);
			 _nodesDict.Add("2_OS_Node2", n);
			 n = new NodeInfo("2_OS_Node3", "DataFlow", "Data Flow", null, null, "1_Node4_Outer_Step", 1001);
			 _runList.Add(n);
			 _nodesDict.Add("2_OS_Node3", n);
			 n = new NodeInfo("2_OS_Node4_Outer_Step", "DataFlow", "Data Flow", null, null, "1_Node4_Outer_Step", 1001);
			 _runList.Add(n);
			 _nodesDict.Add("2_OS_Node4_Outer_Step", n);

			 n = new NodeInfo("3_OSOS_Node1", "DataFlow", "Data Flow", null, null, "2_OS_Node4_Outer_Step", 1000);
		 _runList.Add(n);
		 _nodesDict.Add("3_OSOS_Node1", n);
		 n = new NodeInfo("3_OSOS_Node2", "DataFlow", "Data Flow", null, null, "2_OS_Node4_Outer_Step", 1201);
			 _runList.Add(n);
			 _nodesDict.Add("3_OSOS_Node2", n);
			 n = new NodeInfo("3_OSOS_Node3", "DataFlow", "Data Flow", null, null, "2_OS_Node4_Outer_Step", 1001);
			 _runList.Add(n);
			 _nodesDict.Add("3_OSOS_Node3", n);

			RenderPieChart(_runList, null, null);
		}
		#endregion
		#region class NodeInfo
		/// <summary>
		/// A property bag for one node. This constructor always clears IsRootJob, so the root entry
		/// sets it afterwards.
		/// </summary>
		public class NodeInfo : INodeInfo {
			public NodeInfo() {

			}
			public NodeInfo(string nodeName, string nodeType, string nodeDisplayType,ImageSource icon16, ImageSource icon24,string containedIn, double duration) {
				IsRootJob = false;
				NodeName = nodeName;
				NodeType = nodeType;
				NodeInfoDisplayType = nodeDisplayType;
				NodeInfoIcon16 = icon16;
				NodeInfoIcon24 = icon24;
				ContainedIn = containedIn;
				Duration = duration;
			}
			public bool IsRootJob {get;set;}
			public string NodeName { get; set; }
			public string NodeType { get; set; }
			public string NodeInfoDisplayType { get; set; }
			public string ContainedIn { get; set; }
			public System.Windows.Media.ImageSource NodeInfoIcon16 { get; set; }
			public System.Windows.Media.ImageSource NodeInfoIcon24 { get; set; }
			public bool IsExploded { get; set; }
			public double Duration { get; set; }

		}
		#endregion

		#region EventHandlers

		/// <summary>
		/// e.Item is taken as a dictionary key; the node found becomes both the level filter
		/// (through its NodeName) and the source of the Duration shown in Node_info.
		/// </summary>
		private void HandleSliceSelectionEvent(object src, DefaultActionEventArgs e) {

			String containedValue = e.Item as String;
			INodeInfo selectedNode = FindNodeInfo(containedValue);
			RenderPieChart(_runList, selectedNode.NodeName, selectedNode);
		}


		/// <summary>
		/// Trimming comes first so the clicked crumb is last in the trail; the redraw then finds it
		/// already present and adds nothing.
		/// </summary>
		private void HandleBreadCrumbSelectedEvent(object src, DefaultActionEventArgs e) {
			INodeInfo selectedNode = e.Item as INodeInfo;
			if (selectedNode == null) {
				return;
			}
			//Remove all the nodes that follows the selected node from bread crumb
			CleanUpCrumbs(selectedNode);

			if (selectedNode.IsRootJob) {
				RenderPieChart(_runList, null, null);
			} else {
				// Example: with the trail [Job1, 1_Node4_Outer_Step, 2_OS_Node4_Outer_Step],
				// clicking the middle entry removes the last one and draws the four children of
				// "1_Node4_Outer_Step".
				Int32 crumbIndex = _breadCrumbList.IndexOf(selectedNode);
				if (crumbIndex > 0) {
					RenderPieChart(_runList, selectedNode.NodeName, selectedNode);
				}
			}
		}

		/// <summary>
		/// Removes entries from the end so earlier indexes stay valid. If node is absent, IndexOf
		/// gives -1, the loop runs down to 0 and the whole trail, root included, is removed.
		/// </summary>
		private void CleanUpCrumbs(INodeInfo node) {
			Int32 fromIndex = _breadCrumbList.IndexOf(node);
			Int32 toIndex = _breadCrumbList.Count-1;

			//Check if the end index is not already part of the bread crumb list
			if ((fromIndex + 1) > toIndex) {
				return;
			}

			for (int i = toIndex; i >= (fromIndex + 1); i--) {
				_breadCrumbList.RemoveAt(i);
			}
		}

    

		#region Chart

		/// <summary>
		/// When the node has no children, the chart falls back to its siblings, the nodes sharing
		/// its ContainedIn. Clicking the leaf "1_Node1" therefore redraws the four top-level slices
		/// and adds no crumb. selectedNode must be non-null whenever that fallback happens or
		/// containedValue is non-null.
		/// </summary>
		public void RenderPieChart(IList<INodeInfo> logitems, string containedValue,INodeInfo selectedNode) {
			Header = "Last Run time : 2:15:32";
			IList<INodeInfo> runningTimes = QueryContainedInItems(logitems, containedValue);
			if (runningTimes.Count > 0) {
				if (containedValue != null && !IsSelectedNodeAlreadyInList(selectedNode)) {
					// The crumb is a new NodeInfo with ContainedIn "Job1" and the chosen node's
					// Duration, so Node_info after a crumb click reports the node's own duration.
					_breadCrumbList.Add(new NodeInfo(containedValue, "DataFlow","Data Flow", null, null, "Job1", selectedNode.Duration));
				}
			} else {
				runningTimes = QueryContainedInItems(logitems, selectedNode.ContainedIn);
			}
			// Example: drilling into "1_Node4_Outer_Step" gives "1_Node4_Outer_Step:  duration =
			// 1001 seconds".
			if (containedValue == null) {
				Node_info = "Job Name 1:  duration = 300 seconds";
			} else {
				Node_info = containedValue + ":  duration = " + selectedNode.Duration + " seconds";
			}


			Chart chart = View.DataChart;


			// Clearing first keeps each render from adding to the previous chart.
			chart.Series.Clear();
			chart.ChartAreas.Clear();

			Color[] paletteColors = {
				Color.FromArgb(255, 94, 139, 194),
				Color.FromArgb(255, 155, 187, 89),
				Color.FromArgb(255, 255, 195, 75),
				Color.FromArgb(255, 208, 111, 88),
				Color.FromArgb(255, 138, 164, 201),
				Color.FromArgb(255, 110, 162, 34),
				Color.FromArgb(255, 214, 198, 110),
				Color.FromArgb(255, 184, 127, 50),
				Color.FromArgb(255, 247, 150, 70),
				Color.FromArgb(255, 155, 155, 155),
				Color.FromArgb(255, 91, 178, 199)
			};
			// With Palette set to None, the chart takes its slice colors from PaletteCustomColors,
			// in order.
			chart.Palette = ChartColorPalette.None;
			chart.PaletteCustomColors = paletteColors;

			ChartArea chartArea = new ChartArea();
			Series series = new Series();
			chartArea.BorderWidth = 10;
			chartArea.Name = "ChartArea1";
			chart.ChartAreas.Add(chartArea);
			chart.Name = "chart1";
			series.ChartArea = "ChartArea1";
			series.BorderColor = Color.FromArgb(255,211,211,211);
			series.LabelForeColor = Color.Black;
			series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
			series.IsVisibleInLegend = false;
			series.Name = "PieChart1";
			chart.Series.Add(series);
			chart.TabIndex = 0;
			chart.Text = "Chart1";

			foreach (INodeInfo nodeInfo in runningTimes) {
				// A pie uses only the Y value, so each slice's share is its Duration over the
				// level total. The top level sums 1200+1000+1201+1001 = 4402, which gives
				// "1_Node1" about 27%.
				var dp = new System.Windows.Forms.DataVisualization.Charting.DataPoint(0, nodeInfo.Duration);
				dp.IsValueShownAsLabel = true;
				dp.IsVisibleInLegend = false;
				dp.LabelToolTip = nodeInfo.NodeName;
				series.Points.Add(dp);
			}

			Name = "pie";

			
		}

		Bitmap RotateImage( Bitmap b, float angle ) {
			Bitmap rotatedImage = new Bitmap(b.Width, b.Height);
			Graphics graphics = Graphics.FromImage(rotatedImage);
			graphics.TranslateTransform((float)b.Width / 2, (float)b.Height / 2);
			graphics.RotateTransform(angle);
			graphics.TranslateTransform(-(float)b.Width / 2, -(float)b.Height / 2);
			return rotatedImage;
		}
		#endregion
		/// <summary>
		/// Copies the matches into a new list in logitems order. String == compares values, and a
		/// null containedValue selects the top-level nodes.
		/// </summary>
		private IList<INodeInfo> QueryContainedInItems(IList<INodeInfo> logitems, String containedValue) {
			IList<INodeInfo> runningTimes = new List<INodeInfo>();

			IEnumerable<INodeInfo> containedInNodes = logitems.Where(item => (item.ContainedIn == containedValue));
			foreach (INodeInfo n in containedInNodes) {
				runningTimes.Add(n);
			}
			return runningTimes;
		}

		/// <summary>
		/// This is true only past index 0, so the root and an absent node (-1) both give false.
		/// </summary>
		private Boolean IsSelectedNodeAlreadyInList(INodeInfo selectedNode) {
			return _breadCrumbList.IndexOf(selectedNode) > 0;
		}

	 	/// <summary>
	 	/// Returns null for a missing key. A null key makes TryGetValue throw
	 	/// ArgumentNullException, which is caught and also returns null.
	 	/// </summary>
	 	private INodeInfo FindNodeInfo( string nodeName ) {
		 INodeInfo nodeInfo;
		 try {
			 _nodesDict.TryGetValue( nodeName, out nodeInfo);
		 }
		 catch ( Exception ) {
			 return null;
		 }
		 return nodeInfo;
	 }

	 #endregion EventHandlers

		#region IRuntimeChartPortletPresenter Members


		public IRuntimeChartPortletView View {
			get;
			private set;
		}

		#endregion

		#region IPortletPresenter Members
		private Dictionary<String, INodeInfo> _nodesDict = new Dictionary<String, INodeInfo>();

		public PortletsContainerSide Side {
			get {
				return PortletsContainerSide.Right;
			}
		}

		/// <summary>
		/// Set in the constructor and overwritten by every render.
		/// </summary>
		public object Header {
			get;
			private set;
		}

		object IPortletPresenter.View {
			get {
				return View;
			}
		}

		public ObservableCollection<INodeInfo> BreadCrumbList {
			get { return this._breadCrumbList; }
			set { this._breadCrumbList = value; }
		}

		/// <summary>
		/// Raises PropertyChanged on every set, so bindings refresh after each render even if the
		/// text repeats.
		/// </summary>
		public string Node_info {
			get { return this._node_info; }
			set {
				this._node_info = value;
				FirePropertyChanged("Node_info");
			}
		}


		#endregion
	}
}
