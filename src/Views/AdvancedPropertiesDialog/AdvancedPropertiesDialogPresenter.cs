/*
 * Wraps the inputs presenter in an undoable dialog. The child's view becomes the dialog content,
 * and the child's undo manager also serves as the dialog's inner undo manager. Setting
 * DisplayArguments stores them, applies their editability to the dialog and the child, and then
 * hands them to the child's SetupPresenter. Disposing releases the child presenter before the base
 * dialog.
 */
using System.Windows;










using Microsoft.Practices.Unity;



using FendeVel.Framework.Views.Help;



using FendeVel.Unity.Common;

using FendeVel.Unity.Common.Views;

using FendeVel.Unity.Common.Commands;

using FendeVel.Unity.Common.Miscellaneous;

using FendeVel.Unity.Common.Services.Job;

using FendeVel.Unity.Common.Undo;

using FendeVel.Unity.Jobs.Views.AbstractUndoableDialog;

using FendeVel.Unity.Common.Views.InputsOutputs;



namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesDialog

{
  public class AdvancedPropertiesDialogPresenter :

    AbstractUndoableDialogPresenter,

    IAdvancedPropertiesDialogPresenter

  {

    #region Member variables



    #region Presenters



    private IInputsPresenter     _presenter;



    #endregion



    private bool             isEditable;



    // Used to keep track of which node output we are updating

    private INodeActionEventArgs _displayArgs;



    #endregion



    #region Constructors



    public AdvancedPropertiesDialogPresenter(

      /* IN     */    FendeVel.Unity.Common.Commands.ICommands commands,

      /* IN     */    IUnityContainer container,

      /* IN     */    IInputsPresenter presenter) :

      base(commands, container)

    {

      _presenter = presenter;



      // Set the content

      this.Content = _presenter.View; 



      HelpBook = HelpBooks.None;

      HelpFile = "dfU_AdvancedProperties.html";

    }



    #endregion



    #region Public Methods



    /// <summary>
    /// Hides the base property. Reads come from the child presenter, and a set gives the same
    /// manager to both the child and the base so both work with one manager.
    /// </summary>
    public new FendeVel.Unity.Common.Undo.IUndoManager InnerUndo

    {

      get

      {

        return _presenter.UndoManager;

      }

      set

      {

        _presenter.UndoManager = value;

        base.InnerUndo = value;

      }

    }



    #endregion



    private bool IsEditable

    {

      get

      {

        return isEditable;

      }



      set

      {

        isEditable = value;



        // Update the children

        if (_presenter != null) _presenter.IsEditable = isEditable;



        // The Cancel button shows only while editing is allowed.
        Cancel.Visibility  = ((value == true) ?

                              Visibility.Visible :

                              Visibility.Collapsed);

      }

    }



    /// <summary>

    /// Dispose

    /// </summary>

    protected override void Dispose()

    {

      _presenter.Dispose();



      base.Dispose();

    }



    #region IAdvancedPropertiesDialogPresenter Members



    public INodeActionEventArgs DisplayArguments

    {

      get

      {

        return _displayArgs;

      }

      set

      {

        _displayArgs = value;



        // This dereferences value, so assigning null throws a NullReferenceException. Editability
        // is applied before SetupPresenter runs.
        this.IsEditable = value.IsEditable;



        _presenter.SetupPresenter(value);

      }

    }



    #endregion

  }

}
