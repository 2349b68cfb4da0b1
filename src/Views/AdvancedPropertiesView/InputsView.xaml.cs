#region Imports

  //namespaces

  using System;





  using System.Collections;

  using System.Collections.Generic;

  using System.Linq;



  //components

  using System.Windows;


  using System.Windows.Input;

  using System.Windows.Media;


  using System.Windows.Controls;

  using System.Windows.Controls.Primitives;




  //packages

  using Microsoft.Windows.Controls;

  using DataGridCell = Microsoft.Windows.Controls.DataGridCell;

  using DataGridBeginningEditEventArgs = Microsoft.Windows.Controls.DataGridBeginningEditEventArgs;

  using DataGridCellEditEndingEventArgs = Microsoft.Windows.Controls.DataGridCellEditEndingEventArgs;

  using DataGridEditAction = Microsoft.Windows.Controls.DataGridEditAction;



  //namespaces

  using FendeVel.Unity.Jobs.Properties;

  using FendeVel.Unity.Jobs.Helpers;



  using FendeVel.Unity.Common;

  using FendeVel.Unity.Common.Undo;

  using FendeVel.Unity.Common.Services;

  using FendeVel.Unity.Common.Services.Job;

  using FendeVel.Unity.Common.Controls;


  using FendeVel.Unity.Common.Miscellaneous;

  using FendeVel.Unity.Common.Views.InputsOutputs;



  using FendeVel.Unity.WorkFlowModel;

  using FendeVel.Unity.WorkFlowModel.Objects;

#endregion

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView

{
  public partial class InputsView : UserControl, IInputsView, IInputsViewMouseEvents

  {

    #region Member variables



    /// <summary>
    /// Positions of the columns as declared in the XAML (Name 0, Description 1, Default Value 2,
    /// Null Macro 3, Source Binding 4, Run-time Value 5). The double-click and begin-edit handlers
    /// compare them with a column's index in the grid's Columns, which stays the same when the
    /// user reorders the columns on screen.
    /// </summary>
    private const int DEFAULT_VALUE_COLUMN_INDEX  = 2;

    private const int NULL_MACRO_COLUMN_INDEX     = 3;

    private const int SOURCE_BINDING_COLUMN_INDEX = 4;

    private const int RUN_TIME_VALUE_COLUMN_INDEX = 5;



    /// <summary>
    /// Set by propertiesGrid_CellEditEnding when an edit is cancelled. The next focus-loss handler
    /// of any of the three editors clears it and returns without raising its edit-ending event, so
    /// the cancelled text is not reported.
    /// </summary>
    private bool                      bIsCancelling;



    private IList<INodeParameterPM>   parameters;



    private INode                     node;



    private bool                      isEditable;



    #endregion



    #region Events



    /// <summary>
    /// Raised on a double-click in a Default Value cell, with args that carry this view, and by
    /// editDefaultValueClick, with args that carry the sender.
    /// </summary>
    public event DefaultValueShowEditorHandler      DefaultValueDoubleClick;



    public event MouseButtonEventHandler            SourceBindingDoubleClick;



    public event MouseButtonEventHandler            RunTimeValueDoubleClick;



    /// <summary>
    /// Raised when the default-value TextBox or PasswordBox loses focus outside a cancel, carrying
    /// the typed text or password.
    /// </summary>
    public event DefaultValueEditEndingHandler      DefaultValueEditEnding;



    public event EventHandler<KeyboardFocusChangedEventArgs>      SourceBindingEditEnding;



    public event EventHandler<RoutedEventArgs>       ViewLoaded;



    /// <summary>
    /// Raised for the Delete key only while no cell is being edited.
    /// </summary>
    public event EventHandler<KeyEventArgs>          DeleteKeyDown;



    /// <summary>
    /// Raised with the row's INodeParameterPM as sender when its null-macro ComboBox changes
    /// selection; rows whose DataContext is not one are skipped.
    /// </summary>
    public event EventHandler<SelectionChangedEventArgs>

                                                     MacroSelectionChanged;



    #endregion



    #region Constructors



    public InputsView()

    {

      InitializeComponent();



      // Set the mapping for dynamic menus

      // Add the name scope for the menu items, for menu item to have access to the resources

      NameScope.SetNameScope(newMenu, NameScope.GetNameScope(this));

      NameScope.SetNameScope(deleteMenu, NameScope.GetNameScope(this));



      // Restores the saved column layout from the settings. It must follow InitializeComponent,
      // because the columns only exist after it; Dispose writes the layout back.
      DataGridHelper.DeserializeLayout(propertiesGrid, Settings.Default.InputsViewLayout);

    }



    #endregion



    #region Public Methods



    public void ScrollToItem(

      /* IN     */    Object item)

    {

      propertiesGrid.ScrollIntoView(item, propertiesGrid.Columns[0]);

    }



    public void FocusItem(

      /* IN     */    Object item)

    {

      // Forces a layout pass first so the row containers match the current items before GetCell
      // looks up the item's cell in column 0.
      propertiesGrid.UpdateLayout();

      //focus on the item

      // Focus on specific cell from item, column indexes

      // index column in the list, display column number minus one

      DataGridCell cell = DataGridHelper.GetCell(propertiesGrid,

        propertiesGrid.Items.IndexOf(item), 0);



      if (cell != null)

      {

        cell.Focus();

      }

    }





    public void Dispose()

    {

      // Saves the layout only when the grid has columns and the first one reports a DisplayIndex
      // other than -1; otherwise the stored layout is left unchanged.
      if ((propertiesGrid.Columns.Count > 0) &&

          (propertiesGrid.Columns[0].DisplayIndex != -1))

      {

        Settings.Default.InputsViewLayout = DataGridHelper.SerializeLayout(propertiesGrid);

        // Persist layout

        Settings.Default.Save();

      }

    }



    #endregion



    #region IInputsView Members

    /// <summary>

    /// Property Model

    /// </summary>

    public object Model

    {

      get { return DataContext; }

      set { DataContext = value; }

    }



    /// <summary>

    /// Property Parameters

    /// </summary>

    public IList<INodeParameterPM> Parameters

    {

      get

      {

        return this.parameters;

      }



      set

      {

        // Assigning the same list again returns early; a different list, or null, becomes the
        // grid's ItemsSource.
        if (this.parameters == value) return;



        this.parameters = value;



        propertiesGrid.ItemsSource = value;

      }

    }



    public INode Node

    {

      get

      {

        return this.node;

      }



      set

      {

        if (this.node == value) return;



        this.node = value;



        // Make sure there are no selected items left to avoid unexpected resultS

        propertiesGrid.SelectedItems.Clear();



        // When the node is null, the row heights and column visibilities keep whatever the
        // previous node set.
        if (this.node != null)

        {          

          // Nodes whose sequence number is not editable hide the serial-processing, default-target
          // and processing-order rows by giving them zero height; editable ones size those rows to
          // their content again.
          if (!this.node.IsSequenceNumberEditable)

          {

            serialProcessingRow.Height    = new GridLength(0);

            defaultTargetRow.Height       = new GridLength(0);

            processingOrderRow.Height     = new GridLength(0);

          }

          else if (this.node.IsSequenceNumberEditable)

          {

            serialProcessingRow.Height    = GridLength.Auto;

            defaultTargetRow.Height       = GridLength.Auto;

            processingOrderRow.Height     = GridLength.Auto;

          }



          // Define the source column visibility

          if (!(this.node.CanCreateParameterMappings))

          {

            sourceBindingColumn.Visibility = Visibility.Hidden;

          }

          else

          {

            sourceBindingColumn.Visibility = Visibility.Visible;

          }





          // Hide description and null macro for data nodes

          if (this.node is IDataFlowNode)

          {

            descriptionColumn.Visibility  = Visibility.Hidden;

            nullMacroColumn.Visibility    = Visibility.Hidden;

          }

          else

          {

            descriptionColumn.Visibility  = Visibility.Visible;

            nullMacroColumn.Visibility    = Visibility.Visible;

          }

        }

      }

    }



    /// <summary>

    /// Property IsEditable

    /// </summary>

    public bool IsEditable

    {

      get

      {

        return this.isEditable;

      }



      set

      {

        isEditable = value;



        // Allow editing only when enabled

        defaultValueColumn.IsReadOnly = !isEditable;

        sourceBindingColumn.IsReadOnly = !isEditable;

      }

    }

    #endregion



    #region ISelectionProvider Members



    public event SelectionEventHandler SelectionChanged;



    public IList SelectedItems

    {

      get

      {

        // Make a copy of the list

        // This is required since changes to the original source

        // will cause the list to be cleared

        return new ArrayList(propertiesGrid.SelectedItems);

      }

      set

      {

        throw new NotSupportedException();

      }

    }



    public IList<int> GetSortedSelectedIndices()

    {

      return DataGridHelper.GetSortedSelectedIndices(propertiesGrid);

    }



    #endregion



    #region Event Handlers

    /// <summary>

    /// Grid selection changed

    /// </summary>

    /// <param name="sender"></param>

    /// <param name="e"></param>

    private void propertiesGrid_SelectionChanged(

      /* IN     */    object sender,

      /* IN     */    SelectionChangedEventArgs e)

    {

      if (SelectionChanged != null)

      {

        SelectionChanged(this, new SelectionEventArgs(SelectedItems));

      }

    }



    private void nullMacro_SelectionChanged(

      /* IN     */    object sender,

      /* IN     */    SelectionChangedEventArgs e)

    {

      if (MacroSelectionChanged != null)

      {

        // The ComboBox's DataContext is the row's parameter model, and that model is sent as the
        // event's sender in place of the ComboBox.
        INodeParameterPM pm = ((FrameworkElement)sender).DataContext as INodeParameterPM;

        if (pm != null)

        {

          MacroSelectionChanged(pm, e);

        }

      }

    }



    private void propertiesGrid_MouseDoubleClick(

      /* IN     */    object sender,

      /* IN     */    MouseButtonEventArgs e)

    {

      // Move up the tree until we hit the Cell or the ColumnHeader

      DependencyObject dep = e.OriginalSource as DependencyObject;



      // The cell style attaches this handler to every cell, and the click may land on a nested
      // element such as the TextBlock inside a template, hence the walk up the visual tree.
      while ((dep != null) &&

             (!(dep is Microsoft.Windows.Controls.Primitives.DataGridColumnHeader)) &&

             (!(dep is DataGridCell)))

      {

        dep = VisualTreeHelper.GetParent(dep);

      }



      if (dep == null) return;



      // Double-clicks that resolve to a column header, or to nothing, raise no event.
      if (dep is DataGridCell)

      {

        DataGridCell cell = dep as DataGridCell;

        int columnIndex = propertiesGrid.Columns.IndexOf(cell.Column);



        // For example, double-clicking the TextBlock in a Default Value cell walks up to its
        // DataGridCell, whose column has index 2, so DefaultValueDoubleClick is raised.
        // Cells at index 0, 1 or 3 raise nothing. This fires for every row type, including table
        // parameters whose inline editing BeginningEdit cancels.
        if (DEFAULT_VALUE_COLUMN_INDEX == columnIndex)

        {

          if (DefaultValueDoubleClick != null)

          {

            DefaultValueDoubleClick(this,

                                    new DefaultValueShowEditorArgs(this));

          }

        }

        else if (SOURCE_BINDING_COLUMN_INDEX  == columnIndex)

        {

          if (SourceBindingDoubleClick != null)

          {

            SourceBindingDoubleClick(this, e);

          }

        }

        else if (RUN_TIME_VALUE_COLUMN_INDEX == columnIndex)

        {

          if (RunTimeValueDoubleClick != null)

          {

            RunTimeValueDoubleClick(this, e);

          }

        }

      }

    }



    private void dropMenuButton_Click(object sender, RoutedEventArgs e)

    {

      // Reset button context manually (databinding won't do this automatically)

      Button btn = (sender as Button);

      if (btn != null)

      {

        // A left click opens the button's own context menu as a drop-down anchored under the
        // button, with placement set each time before opening.
        btn.ContextMenu.Placement = PlacementMode.Bottom;

        btn.ContextMenu.PlacementTarget = btn;

        btn.ContextMenu.IsOpen = true;

      }

    }



    private void dropMenuButton_ContextMenuOpening(object sender, ContextMenuEventArgs e)

    {

      Button btn = (sender as Button);

      if (btn != null)

      {

        // Handling ContextMenuOpening suppresses the usual right-click opening, so the menus open
        // only through the Click handler.
        btn.ContextMenu.IsOpen = false;

        e.Handled = true;

      }

    }





    private void propertiesGrid_BeginningEdit(

      /* IN     */    object sender,

      /* IN     */    DataGridBeginningEditEventArgs e)

    {

      // Table parameters may not be edited inline in the Default Value column, although the
      // double-click event is still raised for them.
      if ((DEFAULT_VALUE_COLUMN_INDEX == propertiesGrid.Columns.IndexOf(e.Column)) &&

          (e.Row.Item is ITableNodeParameterPM))

      { 

        e.Cancel = true;

      }

    }



    private void textBox_Loaded(object sender, RoutedEventArgs e)

    {

      TextBox txtBox = sender as TextBox;

      if (txtBox != null)

      {

        // The editing template loads when a cell enters edit mode; focusing it and selecting all
        // lets typing replace the current value at once.
        txtBox.Focus();

        txtBox.SelectAll();

      }

    }



    private void passwordBox_Loaded(object sender, RoutedEventArgs e)

    {

      PasswordBox passwordBox = sender as PasswordBox;

      if (passwordBox != null)

      {

        // Same as textBox_Loaded, but for password rows, whose template shows the PasswordBox
        // instead.
        passwordBox.Focus();

        passwordBox.SelectAll();

      }

    }



    private void defaultValueTextBox_PreviewLostKeyboardFocus(

      /* IN     */ object sender,

      /* IN     */ KeyboardFocusChangedEventArgs e)

    {

      // Check to see if we are cancelling

      if (bIsCancelling)

      {

        bIsCancelling = false;

        return;

      }



      TextBox txtBox = sender as TextBox;

      if (txtBox == null) return;



      // The TextBox is bound OneWay, so its text never flows back into the model by itself;
      // subscribers receive the text here and must apply it.
      if (DefaultValueEditEnding != null)

      {

        DefaultValueEditEnding(sender,

                               new DefaultValueEventArgs(txtBox.Text));

      }

    }





    private void sourceBindingTextBox_PreviewLostKeyboardFocus(

      /* IN     */ object sender,

      /* IN     */ KeyboardFocusChangedEventArgs e)

    {

      // Check to see if we are cancelling

      if (bIsCancelling)

      {

        bIsCancelling = false;

        return;

      }



      // Passes the focus args through unchanged; subscribers read the value from the sender
      // TextBox, which is also bound OneWay.
      if (SourceBindingEditEnding != null)

      {

        SourceBindingEditEnding(sender, e);

      }

    }



    private void propertiesGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)

    {

      if (DataGridEditAction.Cancel == e.EditAction)

      {

        // Only a cancel sets the flag; a commit leaves it clear, so the editor's focus loss still
        // reports the new value.
        bIsCancelling = true;

      }

    }



    private void inputsView_Loaded(

      /* IN     */    object sender,

      /* IN     */    RoutedEventArgs e)

    {

      // Throw event that we re ready to display

      if (ViewLoaded != null) ViewLoaded(sender, e);

    }



    private void propertiesGrid_PreviewKeyDown(object sender, KeyEventArgs e)

    {

      // Delete is forwarded only outside cell editing, so inside an editor it still deletes
      // characters. Marking it handled stops the grid from acting on it further.
      if ((e.Key == Key.Delete) &&

          (!(DataGridHelper.IsEditing(propertiesGrid))))

      {

        if (DeleteKeyDown != null) DeleteKeyDown(sender, e);



        e.Handled = true;

      }

    }



    private void sequenceNumberTextBox_PreviewKeyDown(object sender, KeyEventArgs e)

    {

      if ((e.Key == Key.Y) ||

          (e.Key == Key.Z))

      {

        // Exactly Ctrl+Z or Ctrl+Y, with no Shift or Alt, is swallowed in the preview phase, so
        // the processing-order box never runs its own undo or redo on these keys.
        if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)

        {

          e.Handled = true;

        }

      }

    }



    private void defaultValueTextBox_PreviewKeyDown(object sender, KeyEventArgs e)

    {

      // Check if the user did ctrl+enter

      if ((e.Key != Key.Return) ||

          (e.KeyboardDevice.Modifiers != ModifierKeys.Control) )

      {

        return;

      }



      // Try to convert sender to a textbox

      TextBox txtBox = sender as TextBox;

      if (txtBox == null) return;



      // Because AcceptsReturn is false, Ctrl+Enter is the only way to get a line break: the
      // newline is inserted at the caret and the caret is moved past it. For example, "ab" with
      // caret 1 becomes "a", newline, "b" with caret 3, since Environment.NewLine is two
      // characters on Windows.
      int iCaret = txtBox.CaretIndex;

      string strTxt = txtBox.Text;

      if (iCaret >= 0)

      {

        txtBox.Text = strTxt.Insert(iCaret, Environment.NewLine);

        txtBox.CaretIndex = iCaret + Environment.NewLine.Length;

      }



      // Marked handled even when nothing was inserted, so the grid does not treat this Enter as
      // committing the edit.
      e.Handled = true;

    }





    private void defaultValuePasswordBox_PreviewLostKeyboardFocus(

      /* IN     */ object sender,

      /* IN     */ KeyboardFocusChangedEventArgs e)

    {

      // Check to see if we are cancelling

      if (bIsCancelling)

      {

        bIsCancelling = false;

        return;

      }



      // Try to convert to a PasswordBox

      PasswordBox pwdBox = sender as PasswordBox;

      if (pwdBox == null) return;



      if (DefaultValueEditEnding != null)

      {

        // Reports the PasswordBox's Password string the same way the TextBox path reports its
        // Text.
        DefaultValueEditEnding(sender,

                               new DefaultValueEventArgs(pwdBox.Password));

      }

    }

    #endregion



    #region Properties



    /// <summary>

    /// Requests the default value editor for the clicked element

    /// </summary>

    private void editDefaultValueClick(object sender, RoutedEventArgs e)

    {

      // Unlike the double-click path, which passes this view, the editor args here carry the
      // element that was clicked.
      if (DefaultValueDoubleClick != null)

      {

        DefaultValueDoubleClick(sender, new DefaultValueShowEditorArgs(sender));

      }

    }

  #endregion

  }

}
