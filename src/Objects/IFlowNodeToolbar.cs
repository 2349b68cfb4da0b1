/*
 * A toolbar of flow-node commands.
 */
using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.Jobs.Objects
{
    public interface IFlowNodeToolbar
    {
        ICommands Commands { get; set; }
    }
}
