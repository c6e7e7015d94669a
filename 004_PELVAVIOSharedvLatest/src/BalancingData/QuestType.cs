/*
 * Quest categories; Default is 0, and Invalid sits at 8 rather than at the end.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum QuestType
	{
        Default,
        Story,
        Daily,
        Evolution,
        Event,
	    Achievement,
        ClanTask,
        Launch,
        Invalid,
        Artefact_SubQuest,
	}
}
