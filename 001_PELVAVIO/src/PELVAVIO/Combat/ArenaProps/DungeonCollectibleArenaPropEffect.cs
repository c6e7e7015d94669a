using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Arena prop effect which must be assigned as \"AdventureCollectible\" for collectible arena props to work
    /// </summary>
    public class DungeonCollectibleArenaPropEffect : EmptyArenaPropEffect
    {
        BasicCombatItemDisplay m_display;

        public DungeonCollectibleArenaPropEffect()
        {
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            
			// The prop appears through its Show animation as soon as it is initialised.
			prop.GetAnimator().SetTrigger("Show");
			m_display = prop.GetComponent<BasicCombatItemDisplay>();
        }

        public override void Hit(GameObject character)
        {
			// Without a display component the collectible cannot be collected, so a hit does
			// nothing.
			if (m_display == null)
				return;

			CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			if (core != null)
			{
				Animator cameraAnim = core.GetCombatCameraController().GetDistanceTransform().GetComponent<Animator>();
				if (cameraAnim != null)
				{
					cameraAnim.SetBool("ZoomOnCenterWithTilt", true);
				}
			}
            
			// update animator to perform the pop up animation
			Animator animator = m_prop.GetAnimator();
			if (animator != null)
			{
				animator.SetBool("Highlight", true);
				animator.SetBool("Press", true);
				// Updating the animator with zero time lets it see Press before the flag is
				// cleared, so the press fires once.
				animator.Update(0.0f);
				animator.SetBool("Press", false);
			}

			// enable components to send the collect event after the animation is finished
			m_display.Collect();
        }
    }
}
