/*
 * Code-behind for the job status panel. It exposes the panel's model as the control's DataContext,
 * and it re-raises the status combo box selection and the folder text click as its own events. It
 * also hosts a replaceable progress indicator. The history button shows its context menu on a left
 * click instead of a right click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Unity.Utility;
using FendeVel.Unity.Jobs.Views.DetailsStatusPortlet;

namespace FendeVel.Unity.Jobs.Views.DetailsStatusPortlet
{
    /// <summary>
    /// Interaction logic for DetailsStatusPortletView.xaml
    /// </summary>
    public partial class DetailsStatusPortletView : UserControl, IDetailsStatusPortletView
    {
        public DetailsStatusPortletView()
        {
            InitializeComponent();
        }

        #region IDetailsStatusPortletView Members

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public Pair<string, string> SelectedItem
        {
            // The as cast yields null when nothing is selected or when the selected item is not a
            // string pair.
            get { return _cbxStatus.SelectedItem as Pair<string, string>; }
            set { _cbxStatus.SelectedItem = value; }
        }

        public object ProgressIndicator
        {
            get { return this.ProgressIndicatorContent.Content; }
            set { this.ProgressIndicatorContent.Content = value; }
        }

        private void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        public event EventHandler<EventArgs> SelectFolderClicked;

        private void HandleSelectFolderMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (SelectFolderClicked != null)
            {
                SelectFolderClicked(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Placement and target are set on each click, so the menu always opens directly below this
        /// button.
        /// </summary>
        private void btnDeleteHistory_Click(object sender, RoutedEventArgs e)
        {
            btnDeleteHistory.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            btnDeleteHistory.ContextMenu.PlacementTarget = btnDeleteHistory;
            btnDeleteHistory.ContextMenu.IsOpen = true;
        }

        /// <summary>
        /// Marking the event handled and closing the menu suppresses the normal right-click
        /// opening, which leaves the left-click handler as the way to show the menu.
        /// </summary>
        private void btnDeleteHistory_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            btnDeleteHistory.ContextMenu.IsOpen = false;
            e.Handled = true;
        }

        #endregion
    }
}
