// The AutoFight screen's animators (AutoBattleUI): the screen's show/hide and result states, and the two
// fighters' visibility, hit and get-hit states the screen's fight waits on. Placeholders: no clip draws anything.
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static void AutoFightAnimators(AutoBattleUI ui)
		{
			RuntimeAnimatorController screen = new RuntimeAnimatorController();
			foreach (string trigger in new[] { "Show", "Hide", "Victory", "Defeat" })
			{
				screen.AddParameter(trigger, AnimatorControllerParameterType.Trigger);
			}
			screen.AddLayer("Visibility", "Hidden", "Visible", "Hide");
			screen.AddTransition("Visibility", "Hidden", "Visible", false, "Show");
			screen.AddTransition("Visibility", "Visible", "Hide", false, "Hide");
			screen.AddLayer("Result", "None", "Victory", "Defeat");
			screen.AddTransition("Result", null, "Victory", false, "Victory");
			screen.AddTransition("Result", null, "Defeat", false, "Defeat");
			Host.Animated(ui.gameObject, screen);
			Host.Set(ui, "m_flockerAnimator", Host.Animated(Host.Obj("Flocker", ui.transform), Fighter()));
			Host.Set(ui, "m_pigAnimator", Host.Animated(Host.Obj("Pig", ui.transform), Fighter()));
		}

		// A fighter: visible from the start, a hit clip per strength played on its trigger, always taking hits.
		private static RuntimeAnimatorController Fighter()
		{
			RuntimeAnimatorController fighter = new RuntimeAnimatorController();
			foreach (string trigger in new[] { "Hit_Weak", "Hit_Medium", "Hit_Strong", "Destroy", "SetStart" })
			{
				fighter.AddParameter(trigger, AnimatorControllerParameterType.Trigger);
			}
			fighter.AddLayer("Visibility", "Visible");
			fighter.AddLayer("GetHit", "GetHit");
			fighter.AddLayer("Hit", "Idle");
			foreach (string clip in new[] { "Weak", "Medium", "Strong" })
			{
				fighter.AddState("Hit", clip, 0.3f);
				fighter.AddTransition("Hit", null, clip, false, "Hit_" + clip);
				fighter.AddTransition("Hit", clip, "Idle", true);
			}
			return fighter;
		}
	}
}
