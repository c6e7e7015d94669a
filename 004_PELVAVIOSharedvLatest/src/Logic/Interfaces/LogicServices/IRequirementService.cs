using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    /// <summary>
    /// Checks requirements against an owner (a player or a flocker). RequirementService is the
    /// implementation.
    /// </summary>
    public interface IRequirementService
    {
        bool CheckGenericRequirements(object owner, List<Requirement> requirementsToCheck);

        /// <summary>
        /// failedRequirements receives the requirements that did not pass.
        /// </summary>
        bool CheckGenericRequirements(object owner, List<Requirement> requirementsToCheck, out List<Requirement> failedRequirements);

        bool CheckRequirement(object owner, Requirement req);

        bool ExecuteRequirements(object owner, List<Requirement> requirements, string removeReason);

        bool ExecuteRequirements(object owner, List<Requirement> requirements, Dictionary<string, string> trackingDictionary);
    }
}
