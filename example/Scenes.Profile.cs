// The profile's UI scenes the scene table lacks: the player's profile (PlayerProfile, with its mailbox list)
// and the profile editor (EditPlayerProfile, its avatar and frame lists built from AvatarList prefabs); the
// player's own info panel (PlayerUI) on the top bar beside the currencies.
using Chimera.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_profileScenes =
			UiScene("PlayerProfile", typeof(PlayerProfileManagerUI), UILoadingState.StartLoading)
			&& UiScene("EditPlayerProfile", typeof(EditPlayerProfile), UILoadingState.StartLoading)
			&& FieldPrefab(typeof(EditPlayerProfile), "m_avatarPrefab", typeof(AvatarList))
			&& FieldPrefab(typeof(EditPlayerProfile), "m_avatarFramePrefab", typeof(AvatarList))
			&& AlsoOn("CurrenciesDisplay", typeof(PlayerUI));

		private static bool AlsoOn(string scene, System.Type script)
		{
			UiScenes[scene].Also.Add(script);
			return true;
		}
	}
}
