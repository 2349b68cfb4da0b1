/*
 * Prompts for a new input name and keeps the dialog open until the name is non-empty and differs
 * from every existing input name on Node.
 */
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.Message;
using FendeVel.Unity.WorkFlowModel.Objects;
using FendeVel.Unity.Jobs.Properties;
using FendeVel.Unity.Jobs.Views.AdvancedPropertiesView;

namespace FendeVel.Unity.Jobs.Views.AdvancedPropertiesView
{
    public class ParameterNameDialogPresenter : MessagePromptDialogPresenter, IParameterNameDialogPresenter
    {
        //locals
        private IMessageBoxService _msgSvc;

        /// <summary>
        /// Constructor
        /// </summary>
        public ParameterNameDialogPresenter(IUnityContainer container, IMessagePromptPresenter msgPresenter, IMessageBoxService msgSvc)
            : base(container, msgPresenter)
        {
            _msgSvc = msgSvc;
        }

        /// <summary>
        /// Overridden to prevent OK until a valid name is entered.
        /// </summary>
        protected override void ExecuteOK()
        {
            // A null or empty entry shows an error box and returns without closing, so the user
            // can correct it in the prompt, which stays open.
            if (Text == null || Text.Length == 0)
            {
                _msgSvc.Show(Resources.AdvancedPropertiesPresenterInvalidInputNameText,
                    Resources.AdvancedPropertiesPresenterInvalidInputNameTitle);
                return;
            }
            else
            {
                foreach (INodeParameter input in Node.InputParameters)
                {
                    // The comparison ignores case through ToUpper, so "total" is rejected when the
                    // node already has an input named "Total". Node must be set before OK is
                    // pressed, or this loop throws.
                    if (Text.ToUpper() == input.Name.ToUpper())
                    {
                        _msgSvc.Show(
                            string.Format(Resources.AdvancedPropertiesPresenterDuplicateInputNameText, Text),
                            Resources.AdvancedPropertiesPresenterDuplicateInputNameTitle);
                        return;
                    }
                }
            }

            // This line is reached only when both checks pass, and it closes the dialog with a
            // true result.
            Close(true);
        }

        /// <summary>
        /// Gets and sets the Node.
        /// </summary>
        public INode Node { get; set; }
    }
}
