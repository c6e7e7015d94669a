/*
 * Spawns a pig by flying it in from a randomised point off to one side and landing it at its final
 * position. GetSpawnPosition picks the start point. The PlayAnimation coroutine temporarily
 * reconfigures the pig's CurvedMotionTween and plays the fly and land animations and movement VFX.
 * Afterwards it restores the tween settings and resets the pig's start position and turn counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PigSpawnHandler : MonoBehaviour
{
    [Header("Position")]
    public Vector2 m_Height = new Vector2(8f, 10f);
    public Vector2 m_zOffset = new Vector2(-10f, 10f);
    public float m_xOffset = 10f;

    [Header("Motion")]
    public float m_MotionDuration = 0.5f;
    public List<AnimationCurveForAxis> m_Curves = new List<AnimationCurveForAxis>();

    [Header("Animation")]
    public string m_FlyAnimation = "Charge";
    public string m_LandAnimation = "EndLoop";
    public float m_LandAnimationOffset = 0.1f;

    public Vector3 GetSpawnPosition(Vector3 position)
    {
        var result = position;
        // The side follows the sign of x: (3,0,2) gives x 10, while 0 or a negative x gives -10. y
        // and z are drawn from the m_Height and m_zOffset ranges, so by default y lies in 8..10
        // and z in -10..10.
        result.x = position.x > 0 ? m_xOffset : -m_xOffset;
        result.y = Random.Range(m_Height.x, m_Height.y);
        result.z = Random.Range(m_zOffset.x, m_zOffset.y);
        return result;
    }

    public IEnumerator PlayAnimation(GameObject invoker, PigCharacterController pig, Vector3 finalPosition, string vfx)
    {
        if (pig == null)
        {
            yield break;
        }

        var player = DIContainer.GetVisualEffectPlayer();
        var tween = pig.GetComponent<CurvedMotionTween>();
        // Without a CurvedMotionTween, the flight and VFX are skipped and the pig is only placed
        // at its final position.
        if (tween != null)
        {
            if (player != null)
            {
                var data = new VisualEffectPlayData(invoker, new List<GameObject>() { pig.gameObject }, null);
                data.MovementTarget = finalPosition;
                player.TryPlayEffectSetting(data, vfx, VFXTrigger.MovementStarted);
            }

            var startPosition = GetSpawnPosition(finalPosition);
            pig.transform.position = startPosition;
            Vector3 direction = finalPosition - startPosition;
            direction.y = 0f;
            // Faces the pig along the horizontal flight direction.
            pig.transform.localRotation = Quaternion.LookRotation(direction.normalized, Vector3.up);

            // Saved so the overrides below can be restored with LoadSettings after landing.
            var settings = tween.GetSettings();

            tween.m_StartTransform = null;
            tween.m_StartOffset = Vector3.zero;

            tween.m_EndTransform = null;
            tween.m_EndOffset = finalPosition - startPosition;

            tween.m_Timing = CHMotionTween.TimingTypes.Duration;
            tween.m_DurationInSeconds = m_MotionDuration;

            tween.m_AnimationCurvesPerAxis = new List<AnimationCurveForAxis>(m_Curves);
            tween.m_CurveHeight = 0f;

            if (!string.IsNullOrEmpty(m_FlyAnimation))
            {
                pig.GetAssetController().SetTrigger(m_FlyAnimation);
            }

            var landTriggered = false;
            tween.Play();
            while (tween.IsPlaying)
            {
                // Fires once, when elapsed time reaches Duration minus m_LandAnimationOffset; with
                // 0.5 s and 0.1 s, that is at 0.4 s.
                if (tween.ProgressInTime * tween.Duration >= (tween.Duration - m_LandAnimationOffset) && !landTriggered)
                {
                    if (!string.IsNullOrEmpty(m_LandAnimation))
                    {
                        pig.GetAssetController().m_Animator.SetTrigger(m_LandAnimation);
                        landTriggered = true;
                    }
                }
                yield return null;
            }
            tween.LoadSettings(settings);
            if (player != null)
            {
                var data = new VisualEffectPlayData(invoker, new List<GameObject>() { pig.gameObject }, null);
                data.MovementTarget = finalPosition;
                player.TryPlayEffectSetting(data, vfx, VFXTrigger.MovementFinished);
            }
        }

        // Final placement runs on both paths, and StartPos then records the resulting world
        // position.
        pig.transform.localPosition = finalPosition;
        pig.StartPos = pig.transform.position;

        pig.ReInitalizeTurnCounter();
        // The turn counter is reset, then shifted by the balancing data's InitialTurnCounterDelta.
        pig.SetTurnCounter(pig.TurnCounter + pig.GetBalancing().InitialTurnCounterDelta);
        pig.UpdateTurnCounterOnTurnSwitched(false);
    }
}
