/*
 * A view of rows, each a name and a drop-down of choices, built anew whenever its model (the
 * presenter) says that something changed. A pick is handed straight to the row's action.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.Jobs.Helpers
{
    public abstract class PickListView : UserControl, IView
    {
        private readonly StackPanel rows = new StackPanel { Margin = new Thickness(8) };

        protected PickListView()
        {
            Content = new ScrollViewer { Content = rows, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            // The view unhooks the old model and hooks the new one, so only the current model can
            // trigger rebuilds. Any property change rebuilds every row, whatever the property
            // name.
            DataContextChanged += (s, e) =>
            {
                var old = e.OldValue as INotifyPropertyChanged;
                if (old != null) old.PropertyChanged -= Rebuild;
                var model = e.NewValue as INotifyPropertyChanged;
                if (model != null) model.PropertyChanged += Rebuild;
                // Runs even when the new model is null or raises no change events; the rows are
                // then just cleared.
                Rebuild(this, null);
            };
        }

        /// <summary>
        /// Setting Model sets DataContext, which raises DataContextChanged and so rebuilds the
        /// rows.
        /// </summary>
        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        private void Rebuild(object sender, PropertyChangedEventArgs e)
        {
            // Rows are discarded and recreated rather than updated, so any open drop-down or focus
            // is lost.
            rows.Children.Clear();
            if (Model != null) AddRows();
        }

        protected abstract void AddRows();

        protected void AddRow(string name, IEnumerable choices, object selected, Action<object> pick)
        {
            var box = new ComboBox { ItemsSource = choices, SelectedItem = selected, MinWidth = 160 };
            // The handler is attached after SelectedItem is set in the initializer, so the initial
            // selection does not call pick. If pick makes the model raise PropertyChanged, this
            // row is replaced while the handler runs.
            box.SelectionChanged += (s, e) => pick(box.SelectedItem);
            var text = new TextBlock { Text = name, Width = 160, VerticalAlignment = VerticalAlignment.Center };
            // The name docks left and the combo box, as the last child, fills the rest of the row.
            DockPanel.SetDock(text, Dock.Left);
            rows.Children.Add(new DockPanel { Margin = new Thickness(0, 2, 0, 2), Children = { text, box } });
        }
    }
}
