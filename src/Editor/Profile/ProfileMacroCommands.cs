/*
 * Creates the three compound commands for adding, editing and deleting profile macro variables,
 * each with localized text and an icon. They are set once in the constructor and exposed
 * read-only.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Jobs.Properties;

namespace FendeVel.Unity.Jobs.Editor.Profile
{
    public class ProfileMacroCommands : IProfileMacroCommands
    {
        public ProfileMacroCommands(IIconService svcIcons)
        {
            // Macro variables
            ImageSource icon = BitmapFrame.Create( new Uri( "pack://application:,,,/Unity.Jobs;component/Images/MacroVariableNew16.png" ) );
            // The new-variable icon is loaded directly from a pack URI in the Unity.Jobs
            // assembly's Images folder, while the edit and delete icons come from the icon
            // service. Construction therefore depends on that image resource being present in that
            // assembly.
            NewMacroVariable = new CompoundCommand( Resources.ProfileNewMacroVariableText, icon, false, false );
            EditMacroVariable = new CompoundCommand(Resources.ProfileEditMacroVariableText, svcIcons.GetActionIcon("Edit16.png"), false, false);
            DeleteMacroVariable = new CompoundCommand(Resources.ProfileDeleteMacroVariableText, svcIcons.GetActionIcon("Delete16.png"), false, false);
        }

        #region IProfileMacroCommands Members

        public CompoundCommand NewMacroVariable
        {
            get;
            private set;
        }

        public CompoundCommand EditMacroVariable
        {
            get;
            private set;
        }

        public CompoundCommand DeleteMacroVariable
        {
            get;
            private set;
        }

        #endregion
    }
}
