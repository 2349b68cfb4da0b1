/*
 * A data-flow step definition: it also answers field changes pushed down from an earlier step.
 */
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.WorkFlowModel.Objects;

namespace FendeVel.Unity.Jobs.NodeDefinitions
{
    public interface IDataFlowUnitDefinition : IUnitDefinition
    {
        bool InputFieldChange(INode unitInstance, int nType, int slot, string name, string oldName);
    }
}
