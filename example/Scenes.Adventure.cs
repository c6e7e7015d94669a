// The adventure's UI scene (AdventureDetails) of the scene table, finished with what its script takes beyond
// blank placeholders: the skip buttons (AnimatedButton), the flocker slot prefab its team list instantiates
// (AdventureFlockerSlot) and the reward icon prefabs of its three states (BasicUIItemDisplay).
namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_adventureScenes =
			FieldPart(typeof(AdventureDetailsUI), "m_skipHardCurrencyAmountObject", typeof(AnimatedButton))
			&& FieldPart(typeof(AdventureDetailsUI), "m_skipFreeObject", typeof(AnimatedButton))
			&& FieldPrefab(typeof(AdventureDetailsUI), "m_teamFlockerItem", typeof(AdventureFlockerSlot))
			&& FieldPrefab(typeof(AdventureDetailsUI), "m_rewardPrefabPreparation", typeof(PELVAVIO.Client.Loot.BasicUIItemDisplay))
			&& FieldPrefab(typeof(AdventureDetailsUI), "m_rewardPrefabProgress", typeof(PELVAVIO.Client.Loot.BasicUIItemDisplay))
			&& FieldPrefab(typeof(AdventureDetailsUI), "m_rewardPrefabFinished", typeof(PELVAVIO.Client.Loot.BasicUIItemDisplay));
	}
}
