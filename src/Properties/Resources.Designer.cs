// Strongly typed access to Resources.resx.
namespace FendeVel.Unity.Jobs.Properties
{
    using System.Globalization;
    using System.Resources;

    public class Resources
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("FendeVel.Unity.Jobs.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }

        public static string AdvancedOptionsEmptyKeyText { get { return ResourceManager.GetString("AdvancedOptionsEmptyKeyText", Culture); } }
        public static string AdvancedOptionsEmptyKeyTitle { get { return ResourceManager.GetString("AdvancedOptionsEmptyKeyTitle", Culture); } }
        public static string AdvancedPropertiesDialogTitle { get { return ResourceManager.GetString("AdvancedPropertiesDialogTitle", Culture); } }
        public static string AdvancedPropertiesPresenterDuplicateInputNameText { get { return ResourceManager.GetString("AdvancedPropertiesPresenterDuplicateInputNameText", Culture); } }
        public static string AdvancedPropertiesPresenterDuplicateInputNameTitle { get { return ResourceManager.GetString("AdvancedPropertiesPresenterDuplicateInputNameTitle", Culture); } }
        public static string AdvancedPropertiesPresenterInvalidInputNameText { get { return ResourceManager.GetString("AdvancedPropertiesPresenterInvalidInputNameText", Culture); } }
        public static string AdvancedPropertiesPresenterInvalidInputNameTitle { get { return ResourceManager.GetString("AdvancedPropertiesPresenterInvalidInputNameTitle", Culture); } }
        public static string BreakpointsPresenterHeader { get { return ResourceManager.GetString("BreakpointsPresenterHeader", Culture); } }
        public static string DMSJobViewServiceCompletesStatusErrorMessage { get { return ResourceManager.GetString("DMSJobViewServiceCompletesStatusErrorMessage", Culture); } }
        public static string DMSJobViewServiceCompletesStatusErrorTitle { get { return ResourceManager.GetString("DMSJobViewServiceCompletesStatusErrorTitle", Culture); } }
        public static string DMSJobViewServiceStatusEntityName { get { return ResourceManager.GetString("DMSJobViewServiceStatusEntityName", Culture); } }
        public static string DataFlowUnitDefinitionDefaultActionMacroButtonAdvanced { get { return ResourceManager.GetString("DataFlowUnitDefinitionDefaultActionMacroButtonAdvanced", Culture); } }
        public static string DataFlowUnitDefinitionDefaultActionMacroButtonCancel { get { return ResourceManager.GetString("DataFlowUnitDefinitionDefaultActionMacroButtonCancel", Culture); } }
        public static string DataFlowUnitDefinitionDefaultActionMacroButtonStandard { get { return ResourceManager.GetString("DataFlowUnitDefinitionDefaultActionMacroButtonStandard", Culture); } }
        public static string DataFlowUnitDefinitionDefaultActionMacroMessage { get { return ResourceManager.GetString("DataFlowUnitDefinitionDefaultActionMacroMessage", Culture); } }
        public static string DataFlowUnitDefinitionDefaultActionMacroTitle { get { return ResourceManager.GetString("DataFlowUnitDefinitionDefaultActionMacroTitle", Culture); } }
        public static string DetailsStatusPortletCommandDeleteAllText { get { return ResourceManager.GetString("DetailsStatusPortletCommandDeleteAllText", Culture); } }
        public static string DetailsStatusPortletConfirmDeleteAll { get { return ResourceManager.GetString("DetailsStatusPortletConfirmDeleteAll", Culture); } }
        public static string DetailsStatusPortletConfirmDeleteMany { get { return ResourceManager.GetString("DetailsStatusPortletConfirmDeleteMany", Culture); } }
        public static string DetailsStatusPortletConfirmDeleteOne { get { return ResourceManager.GetString("DetailsStatusPortletConfirmDeleteOne", Culture); } }
        public static string DetailsStatusPortletConfirmDeleteTitle { get { return ResourceManager.GetString("DetailsStatusPortletConfirmDeleteTitle", Culture); } }
        public static string DetailsStatusPortletErrorDeleteTitle { get { return ResourceManager.GetString("DetailsStatusPortletErrorDeleteTitle", Culture); } }
        public static string DetailsStatusPortletErrorDeletingMany { get { return ResourceManager.GetString("DetailsStatusPortletErrorDeletingMany", Culture); } }
        public static string DetailsStatusPortletErrorDeletingSelected { get { return ResourceManager.GetString("DetailsStatusPortletErrorDeletingSelected", Culture); } }
        public static string DetailsStatusPortletPresenterHeader { get { return ResourceManager.GetString("DetailsStatusPortletPresenterHeader", Culture); } }
        public static string DetailsStatusPortletPresenterViewJobButtonText { get { return ResourceManager.GetString("DetailsStatusPortletPresenterViewJobButtonText", Culture); } }
        public static string DetailsStatusPortletPresenterViewJobButtonTooltip { get { return ResourceManager.GetString("DetailsStatusPortletPresenterViewJobButtonTooltip", Culture); } }
        public static string DetailsStatusPortletPresenterViewLogButtonText { get { return ResourceManager.GetString("DetailsStatusPortletPresenterViewLogButtonText", Culture); } }
        public static string DetailsStatusPortletPresenterViewLogButtonTooltip { get { return ResourceManager.GetString("DetailsStatusPortletPresenterViewLogButtonTooltip", Culture); } }
        public static string LogRowDetailsDialogTitleFormat { get { return ResourceManager.GetString("LogRowDetailsDialogTitleFormat", Culture); } }
        public static string NamePropertyMustBeUnique { get { return ResourceManager.GetString("NamePropertyMustBeUnique", Culture); } }
        public static string ProfileDeleteMacroVariableText { get { return ResourceManager.GetString("ProfileDeleteMacroVariableText", Culture); } }
        public static string ProfileEditMacroVariableText { get { return ResourceManager.GetString("ProfileEditMacroVariableText", Culture); } }
        public static string ProfileNewMacroVariableText { get { return ResourceManager.GetString("ProfileNewMacroVariableText", Culture); } }
        public static string ProfileReferenceDefinitionDescription { get { return ResourceManager.GetString("ProfileReferenceDefinitionDescription", Culture); } }
        public static string ProfileReferenceDefinitionName { get { return ResourceManager.GetString("ProfileReferenceDefinitionName", Culture); } }
        public static string ProfileRunningMessageBoxText { get { return ResourceManager.GetString("ProfileRunningMessageBoxText", Culture); } }
        public static string ProfileRunningMessageBoxTitle { get { return ResourceManager.GetString("ProfileRunningMessageBoxTitle", Culture); } }
        public static string RedoStringValueChange { get { return ResourceManager.GetString("RedoStringValueChange", Culture); } }
        public static string SourceBindingDialogInvalidSourceParameter { get { return ResourceManager.GetString("SourceBindingDialogInvalidSourceParameter", Culture); } }
        public static string SourceBindingDialogNoParameterText { get { return ResourceManager.GetString("SourceBindingDialogNoParameterText", Culture); } }
        public static string SourceBindingDialogNoParameterTitle { get { return ResourceManager.GetString("SourceBindingDialogNoParameterTitle", Culture); } }
        public static string UndoStringValueChange { get { return ResourceManager.GetString("UndoStringValueChange", Culture); } }
        public static string UtilitiesCategoryName { get { return ResourceManager.GetString("UtilitiesCategoryName", Culture); } }
    }
}
