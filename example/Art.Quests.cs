// The collection of a reward icon of the menus (QuestDetailsUI's rewards on a claim): its flight to the
// currencies display (a motion tween) and its collect animation, which lasts while the icon flies and at
// whose end the icon is gone; the client hears of the finished collection as the icon is destroyed
// (BaseItemAsset.OnDestroy).
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static void LootCollection(GameObject prefab, RuntimeAnimatorController controller)
		{
			prefab.AddComponent<CHMotionTween>();
			controller.AddTransition("Base", "Idle", "Collected", false, "Collect");
			controller.AddBehaviour("Base", "Collected", ScriptableObject.CreateInstance<Collected>());
		}

		private sealed class Collected : StateMachineBehaviour
		{
			public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
			{
				GameObject icon = animator.gameObject;
				CHMotionTween flight = icon.GetComponent<CHMotionTween>();
				if (flight != null && flight.IsPlaying)
				{
					flight.Finished += () => Object.Destroy(icon);
				}
				else
				{
					Object.Destroy(icon);
				}
			}
		}
	}
}
