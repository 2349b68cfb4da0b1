/*
 * The view-stack panel of a profile node: which parameter holds the profile's path, and whether
 * the name and location may be edited or shown.
 */
namespace FendeVel.Unity.Jobs.Editor.Profile
{
    public interface IProfileNodePresenter
    {
        string PathType { get; set; }
        bool ReadOnlyName { get; set; }
        bool ShowLocation { get; set; }
        bool ReadOnlyLocation { get; set; }
    }

    public class ProfileNodePresenter : IProfileNodePresenter
    {
        public string PathType { get; set; }
        public bool ReadOnlyName { get; set; }
        public bool ShowLocation { get; set; }
        public bool ReadOnlyLocation { get; set; }
    }
}
