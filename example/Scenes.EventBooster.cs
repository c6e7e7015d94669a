// The booster event's banner (BoosterEventDisplayUI), a UI element of its own beside the map's other displays:
// shown while a booster event is teasing or running, its tap opens the booster event's details screen.
using Chimera.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_boosterEventScenes =
			UiScene("BoosterEventDisplay", typeof(BoosterEventDisplayUI), UILoadingState.StartLoading);
	}
}
