/*
 * Turns animation events fired on this object into actions: spawning prefabs at its transform,
 * playing sounds through the AudioManager from DIContainer, destroying the object, setting its
 * Animator triggers and playing visual effects. Awake caches the transform that both spawn methods
 * read for position, rotation, parent and scale. The visual effect player is looked up on the
 * first PlayVfx call with an effect setting and kept for later calls. In play mode, OnDestroy also
 * destroys every AnimationEventBase component on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Handles Animation Events that were fired within a GameObjects Animator Component.
/// </summary>
[DisallowMultipleComponent, ExecuteInEditMode]
[AddComponentMenu("Chimera/Animation Event Handler")]
public class AnimationEventHandler : MonoBehaviour
{
    [SerializeField] public bool m_ControlGameObjectsEnabled;
    [SerializeField] public bool m_ControlParticleSystemsEnabled;
    [SerializeField] public bool m_ControlAnimatorsEnabled;
    [SerializeField] public bool m_ControlTrailsEnabled;
    [SerializeField] public bool m_ControlScriptsEnabled;
    [SerializeField] public bool m_ControlSoundsEnabled;

    private Transform m_transform;
    private VisualEffectPlayer m_vfxPlayer;

    // --------------------------------------------------

    private void Awake()
    {
        // Both spawn methods read this cached transform, so they rely on Awake having run first.
        m_transform = transform;

        AwakeAddon();
    }


    private void OnDestroy()
    {
        AnimationEventBase[] l_events = GetComponents<AnimationEventBase>();

        // This is true only while editing outside play mode, where ExecuteInEditMode also runs
        // this method; the event components are then left in place.
        if (Application.isEditor && !Application.isPlaying)
        {
        }
        else
        {
            foreach (AnimationEventBase l_eventScript in l_events)
            {
                Destroy(l_eventScript);
            }
        }
    }

    // --------------------------------------------------

    public void SpawnPrefab(GameObject prefab)
    {
        if (prefab != null)
        {
            // The copy becomes a sibling: it gets this object's parent, world position and
            // rotation, and this object's local scale.
            GameObject l_gameObject = Instantiate(prefab, m_transform.position, m_transform.rotation) as GameObject;
            Transform l_transform = l_gameObject.transform;
            l_transform.SetParent(m_transform.parent);
            l_transform.localScale = m_transform.localScale;
        }
        else
        {
            Debug.LogWarning(GetType() + " - SpawnPrefab: GameObject is missing!", gameObject);
        }
    }
    public void SpawnPrefabAsChild(GameObject prefab)
    {
        if (prefab != null)
        {
            GameObject l_gameObject = Instantiate(prefab, m_transform.position, m_transform.rotation) as GameObject;
            Transform l_transform = l_gameObject.transform;
            // As a child, the copy sits at this object's local origin with no local rotation, and
            // it keeps the prefab's own scale rather than this object's.
            l_transform.SetParent(m_transform);
            l_transform.localPosition = Vector3.zero;
            l_transform.localRotation = Quaternion.identity;
            l_transform.localScale = prefab.transform.localScale;
        }
        else
        {
            Debug.LogWarning(GetType() + " - SpawnPrefabAsChild: GameObject is missing!", gameObject);
        }
    }

    public void PlaySfx(GameObject audioAsset)
    {
        if (audioAsset != null)
        {
            AudioManager audioManager = DIContainer.GetAudioManager();
            // Only the asset's name is used for the lookup, and this object is passed along as
            // well, unlike in PlaySfxGlobal.
            audioManager.PlayFromAsset(audioAsset.name, gameObject);
        }
        else
        {
            Debug.LogWarning(GetType() + " - PlaySfx: AudioAsset is missing!", gameObject);
        }
    }
    public void PlaySfxGlobal(GameObject audioAsset)
    {
        if (audioAsset != null)
        {
            AudioManager audioManager = DIContainer.GetAudioManager();
            // No object is passed here, so the sound is played without one.
            audioManager.PlayFromAsset(audioAsset.name);
        }
        else
        {
            Debug.LogWarning(GetType() + " - PlaySfxGlobal: AudioAsset is missing!", gameObject);
        }
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void SetTriggerSelf(string parameter)
    {
        // The Animator is fetched on each call; when there is none, an error is logged and no
        // trigger is set.
        Animator l_animator = GetComponent<Animator>();

        if (l_animator == null)
        {
            Debug.LogError("Trying to access Animator in " + gameObject.name + " failed, because the Animator does not exist.");
            return;
        }

        l_animator.SetTrigger(parameter);
    }

    private void AwakeAddon()
    {
    }

    // --------------------------------------------------
    // PUBLIC
    // VISUAL EFFECTS
    // --------------------------------------------------

    public void PlayVfx(GameObject effectSetting, GameObject invoker, VFXTrigger trigger, string triggerName = "")
    {
        if (effectSetting == null)
        {
            DebugLog.Error(GetType(), "Given effectSetting object is null!", gameObject);
            return;
        }

        // get visual effect player if needed
        if (m_vfxPlayer == null)
        {
            // The registry is checked first and DIContainer is the fallback; a result from either
            // is cached in the field.
            m_vfxPlayer = MonoBehaviourRegistry.Instance.GetMonoBehaviour<VisualEffectPlayer>();

            if (m_vfxPlayer == null)
            {
                m_vfxPlayer = DIContainer.GetVisualEffectPlayer();
            }
        }

        // check visual effect player
        if (m_vfxPlayer == null)
        {
            DebugLog.Error(GetType(), "Unable to locate visual effect player!", gameObject);
            return;
        }

        // create play data
        VisualEffectPlayData playData = new VisualEffectPlayData(invoker, null);

        // play the effect
        if (!m_vfxPlayer.TryPlayEffectSetting(playData, effectSetting.name, trigger, triggerName))
        {
            DebugLog.Error(GetType(), "Can't play vfx '" + effectSetting.name + "'!", gameObject);
        }
    }

    public void PlayVfx(VFXTrigger trigger)
    {
        // A character controller takes priority over an arena prop; when neither is found, the
        // call does nothing and logs nothing.
        BaseCharacterController character = gameObject.GetComponentInParent<BaseCharacterController>();

        if (character == null)
        {
            character = gameObject.GetComponent<BaseCharacterController>();
        }

        if (character != null)
        {
            character.TriggerVisualEffect(trigger, character.AttackBehaviour);
            return;
        }
        else
        {
            ArenaProp prop = gameObject.GetComponent<ArenaProp>();

            if (prop == null)
            {
                prop = gameObject.GetComponentInParent<ArenaProp>();
            }

            if (prop != null)
            {
                // from prop
                VisualEffectPlayData playData = new VisualEffectPlayData(prop.gameObject, new List<GameObject>());
                // Props always fire their "main" trigger group, with the prop as invoker and an
                // empty target list.
                prop.VFXTriggerGroup.Trigger("main", playData, trigger);
            }
        }
    }

    public void AdditionalAnimationVfx()
    {
        // Takes no parameters, so it can be bound to an animation event that passes no argument.
        PlayVfx(VFXTrigger.AdditionalAnimation);
    }

}
