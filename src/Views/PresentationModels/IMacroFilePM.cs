/*
 * A macro file entry in the navigation tree.
 */
namespace FendeVel.Unity.Jobs.Views.PresentationModels
{
    public interface IMacroFilePM
    {
        System.Windows.Media.ImageSource Icon { get; }
        string Name { get; set; }
        string SystemPath { get; set; }
        string UserPath { get; set; }
    }
}
