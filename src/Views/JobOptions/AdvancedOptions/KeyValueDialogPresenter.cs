/*
 * A message-prompt dialog that won't close as OK while its text is empty. In that case it shows a
 * message box through the injected message service and leaves the dialog open.
 */
#region Using directives

using FendeVel.Unity.Common.Views.Message;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.Common.Services;

#endregion  // Using directives.

namespace FendeVel.Unity.Jobs.Views.JobOptions.AdvancedOptions
{
  public class KeyValueDialogPresenter
    : MessagePromptDialogPresenter,
    IKeyValueDialogPresenter
  {
      // Services
      private IMessageBoxService _msgSvc;
      public KeyValueDialogPresenter(IUnityContainer container, IMessagePromptPresenter presenter, IMessageBoxService msgSvc)
         : base(container, presenter)
      {
         _msgSvc = msgSvc;
      }

      /// <summary>
      /// Validates the data then Closes the Dialog as <c>Ok</c>.
      /// </summary>
      protected override void ExecuteOK()
      {
          // Null and zero-length text both count as empty. Text made only of spaces passes and
          // closes the dialog.
          if (this.Text == null || this.Text.Length == 0)
          {
              _msgSvc.Show(Resources.AdvancedOptionsEmptyKeyText, Resources.AdvancedOptionsEmptyKeyTitle);
          }
          else
          {
              // This is the only path where OK closes the dialog.
              base.Close(true);
          }
      }
  }
}
