/*
 * Presentation model for a macro file entry: it holds a name and two paths set by the caller, and
 * supplies a fixed navigation icon through the icon service given at construction.
 */
using System.Windows.Media;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Jobs.NodeDefinitions;
using FendeVel.Unity.Jobs.Objects;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.Jobs.Views.PresentationModels {
    internal class MacroFilePM : IMacroFilePM {
        private IIconService svcIcon;

        public MacroFilePM(IIconService svcIcon) {
            this.svcIcon = svcIcon;
        }

        #region IMacroFilePM implementation
        public ImageSource Icon {
            // The icon is looked up on every read; nothing is cached here.
            get { return this.svcIcon.GetIcon("Navigation/MacroFile16.png"); }
        }
        public string Name { get; set; }
        public string SystemPath { get; set; }
        public string UserPath { get; set; }
        #endregion
    }
}
