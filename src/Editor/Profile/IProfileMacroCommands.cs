/*
 * The profile editor's macro-variable commands.
 */
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.Jobs.Editor.Profile
{
    /// <summary>
    /// Get-only: callers can use the three commands but cannot replace them.
    /// </summary>
    public interface IProfileMacroCommands
    {
        CompoundCommand NewMacroVariable { get; }
        CompoundCommand EditMacroVariable { get; }
        CompoundCommand DeleteMacroVariable { get; }
    }
}
