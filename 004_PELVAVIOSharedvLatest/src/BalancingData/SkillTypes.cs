/*
 * Skill kinds; Active is 0, and Environment is 3.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum SkillTypes
	{
		Active,
		Passive,
        Special,
        Environment
	}
}
