/*
 * Client-side RequirementService type that adds no members and inherits all behavior unchanged.
 */
using PELVAVIO.Shared.vLatest.Logic.RequirementService;

namespace PELVAVIO.Client.Logic.Requirements
{
    public class RequirementServiceClientImpl : RequirementService
    {
    }
}
