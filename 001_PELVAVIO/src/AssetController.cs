using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using PELVAVIO.Combat;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using CharacterBehaviour = PELVAVIO.Combat.CharacterBehaviour;

/// <summary>
/// Wraps a character's visual prefab: it resolves anchor transforms, caches the Animator's
/// parameter names so optional parameters are only touched when declared, switches shader keywords
/// on skinned mesh materials for UI and shiny variants, and relays animation events to subscribers.
/// SetModel has to run before ApplyScaling, GetCharacterSize and the other methods that read the
/// model.
/// </summary>
public class AssetController : MonoBehaviour
{
    /// <summary>
    /// Anchor transforms returned by GetAnchor. Awake replaces the first six with this object's own
    /// transform when they are unset, but not m_AnchorSpecial, so that one can stay null.
    /// </summary>
    public Transform m_AnchorTop;
    public Transform m_AnchorFace;
    public Transform m_AnchorCenter;
    public Transform m_AnchorProjectile;
    public Transform m_AnchorSpineBone;
    public Transform m_AnchorHeadBone;
    public Transform m_AnchorSpecial;
    public Animator m_Animator;
    /// <summary>
    /// Written only by ApplyFrameTrapDelayed. The ApplyFrameTrap getter reports it only while
    /// IsFrameTrapNotAllowed is false.
    /// </summary>
    protected bool m_frameTrapped;

    [HideIfNameContains("_UI")]
    public Vector2 SnapshotZoom = new Vector2(0.6f, 1.1f);

    [HideIfNameContains("_UI")]
    public Vector2 SnapshotDelay = new Vector2(0.08f, 0.15f);

    /// <summary>
    /// Awake forces this to true over any inspector value, so ApplyFrameTrap reads false until some
    /// caller clears it.
    /// </summary>
    public bool IsFrameTrapNotAllowed;

    private ICharacter m_model;
    private BaseCharacterController m_characterController;
    /// <summary>
    /// Names of every parameter the Animator declared at Awake. It stays null when no Animator was
    /// found, which makes ContainsAnimatorParameter return false for any name.
    /// </summary>
    private List<string> m_animatorParameters;
    /// <summary>
    /// Looked up in Awake, and looked up again in EnableAnimatorDelayed if it was still missing.
    /// </summary>
    private CHMotionTween m_motionTween;

    /// <summary>
    /// Raised by the relay methods further down. Each relay checks for subscribers first, so an
    /// event nobody listens to is a no-op.
    /// </summary>
    public event Action AttackAnimationFinished;
    public event Action OnProjectileSpawn;
    public event Action OnProjectileGrab;
    public event Action OnProjectileStart;
    public event Action OnStartMovement;
    public event Action OnFinishMovement;
    public event Action OnImpact;
    public event Action OnFinish;

    /// <summary>
    /// ApplyFrameTrapDelayed sets this to 0.2 each time a trap is switched on. Switching a trap off
    /// leaves the value as it was.
    /// </summary>
    public float FrameTrapTimeLeft { get; set; }

    /// <summary>
    /// While true, SetHitForce ignores every call and the HitForce_ floats keep their current
    /// values. Awake clears it.
    /// </summary>
    public bool HitForceLock { get; set; }

    private void Awake()
    {
        //adding extra rotation of 180 degrees on Y axis so that prefabs set in the inspector are rotated correctly 
        transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, 180, 0);
        
        // Unset anchors fall back to the root, so GetAnchor callers always get a transform for
        // these six.
        if (m_AnchorTop == null) m_AnchorTop = transform;
        if (m_AnchorFace == null) m_AnchorFace = transform;
        if (m_AnchorCenter == null) m_AnchorCenter = transform;
        if (m_AnchorProjectile == null) m_AnchorProjectile = transform;
        if (m_AnchorSpineBone == null) m_AnchorSpineBone = transform;
        if (m_AnchorHeadBone == null) m_AnchorHeadBone = transform;

        // An Animator assigned in the inspector takes priority. Otherwise the one on this same
        // GameObject is used; children are not searched.
        if (m_Animator == null) m_Animator = gameObject.GetComponent<Animator>();
        if (m_Animator != null)
        {
            // Names are copied once here, so the cache reflects the controller present at Awake.
            m_animatorParameters = new List<string>();
            foreach (var param in m_Animator.parameters)
            {
                m_animatorParameters.Add(param.name);
            }
        }

        m_motionTween = gameObject.GetComponent<CHMotionTween>();

        HitForceLock = false;
        IsFrameTrapNotAllowed = true;
    }
    
    public BaseCharacterController GetCharacterController() { return m_characterController; }
    
    /// <summary>
    /// Stores the model and the optional controller, then adjusts scale, rotation and material
    /// keywords. It returns this so calls can be chained.
    /// </summary>
    public AssetController SetModel(ICharacter character, BaseCharacterController characterController = null)
    {
        m_model = character;
        m_characterController = characterController;
        
        // Objects on the UI layer take the model's uniform UI scale. For example, UniformUIScale
        // 0.5 gives localScale (0.5, 0.5, 0.5).
        if (gameObject.layer == LayerMask.NameToLayer("UI"))
        {
            transform.localScale = Vector3.one * m_model.UniformUIScale;
        }
        // Independent of the layer check above: a name containing _UI enables UI_ON on every
        // material of every skinned mesh renderer below. Renderer.materials hands out per-renderer
        // instances, so shared materials are not changed.
        if (name.Contains("_UI"))
        {
            var renderers = GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var rend in renderers)
            {
                foreach (var mat in rend.materials)
                {
                    mat.EnableKeyword("UI_ON");
                }
            }
        }

        if (characterController)
        {
            // This 180 degrees is added on top of the 180 from Awake. Instances given a controller
            // end a full turn from their authored yaw; instances without one end half a turn from
            // it.
            transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, 180, 0);
        }

        // Any shiny type enables SHINY_ON and disables SHINY_OFF. When an effect manager is
        // registered, it then applies gold settings for gold shinies and XP settings for every
        // other shiny type.
        if (m_model.IsShiny(ShinyType.Any))
        {
            var renderers = GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (var rend in renderers)
            {
                foreach (var mat in rend.materials)
                {
                    mat.EnableKeyword("SHINY_ON");
                    mat.DisableKeyword("SHINY_OFF");

                    if (DIContainer.ShinyFxManager != null)
                    {
                        if (m_model.IsShiny(ShinyType.Gold))
                        {
                            DIContainer.ShinyFxManager.ApplyGoldShinyEffectSettings(mat);    
                        }
                        else
                        {
                            DIContainer.ShinyFxManager.ApplyXpShinyEffectSettings(mat);    
                        }
                    }
                }
            }
        }
        else
        {
            // Non-shiny models only disable SHINY_ON; SHINY_OFF keeps whatever state the material
            // had.
            var renderers = GetComponentsInChildren<SkinnedMeshRenderer>();

            foreach (var rend in renderers)
            {
                foreach (var mat in rend.materials)
                {
                    mat.DisableKeyword("SHINY_ON");
                }
            }
        }

        return this;
    }

    /// <summary>
    /// Same result as the UI-layer branch of SetModel, but applied without the layer check.
    /// </summary>
    public void ApplyScaling()
    {
        transform.localScale = m_model.UniformUIScale * Vector3.one;
    }
    
    /// <summary>
    /// Here the scale comes from a lookup keyed on the model's size category, not from the model's
    /// own UI scale.
    /// </summary>
    public void ApplyScaling(UIGlobalVariables uiGlobalVariables)
    {
        transform.localScale = uiGlobalVariables.GetCharacterUiScaleBySize(m_model.CharacterSize) * Vector3.one;
    }

    public CharacterSizeType GetCharacterSize()
    {
        return m_model.CharacterSize;
    }

    /// <summary>
    /// Reads true only when a trap is set and allowed. Assigning does not change state right away:
    /// ApplyFrameTrapDelayed applies the value at the end of the frame, and can drop it there.
    /// </summary>
    public virtual bool ApplyFrameTrap
    {
        get { return m_frameTrapped && !IsFrameTrapNotAllowed; }
        set
        {
            StopCoroutine(ApplyFrameTrapDelayed(value, 1.5f / 60));
            StartCoroutine(ApplyFrameTrapDelayed(value, 1.5f / 60));
        }
    }

    /// <summary>
    /// Waits for the end of the current frame. If the registered gameplay object has frame traps
    /// disabled, it stops without any change. Otherwise it stores the flag and, on true, resets the
    /// timer to 0.2.
    /// </summary>
    public IEnumerator ApplyFrameTrapDelayed(bool flag, float delay)
    {
        yield return new WaitForEndOfFrame();
        {
            if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled)
            {
                yield break;
            }
       
            m_frameTrapped = flag;
            
            if (m_frameTrapped)
            {
                FrameTrapTimeLeft = 0.2f;
            }
        }
    }

    /// <summary>
    /// Runs through a coroutine even with zero delay. WaitForSeconds(0) still yields, so the
    /// animator and tween change on a later frame, not during this call.
    /// </summary>
    public void EnableAnimator(bool flag)
    {
        StopCoroutine(EnableAnimatorDelayed(flag, 0));
        StartCoroutine(EnableAnimatorDelayed(flag, 0));
    }

    /// <summary>
    /// Pausing sets Animator.speed to 0 rather than disabling the component, so the current state
    /// and parameters are kept. The motion tween component is enabled or disabled together with it.
    /// </summary>
    public IEnumerator EnableAnimatorDelayed(bool flag, float delay)
    {
        yield return new WaitForSeconds(delay);

        if (m_Animator != null)
        {
            m_Animator.speed = flag ? 1 : 0;
        }

        if (m_motionTween == null)
        {
            m_motionTween = gameObject.GetComponent<CHMotionTween>();
        }
        if (m_motionTween != null)
        {
            m_motionTween.enabled = flag;
        }
    }

    public void PlayGetHit()
    {
        //nedded to return if is already inHit so we won't constantly set Hit to false/true. 
        var layerIndex = m_Animator.GetLayerIndex("Base");
        // Either of the two GetHit states blocks the call. A hit arriving during either of them is
        // dropped instead of being signalled again.
        if (m_Animator.GetCurrentAnimatorStateInfo(layerIndex).IsName("GetHit") ||
            m_Animator.GetCurrentAnimatorStateInfo(layerIndex).IsName("GetHit_Pose"))
        {
            return; 
        }
        SetGetHit(true);
    }

    /// <summary>
    /// Acts on the declared type of GetHit. A bool is set to the argument, a trigger fires whatever
    /// the argument is (so false also fires it), and a float or int is left untouched. Nothing
    /// happens when GetHit is not declared.
    /// </summary>
    public void SetGetHit(bool getHit)
    {
        foreach (var param in m_Animator.parameters)
        {
            if (param.name != "GetHit")
            {
                continue;
            }

            switch (param.type)
            {
                case AnimatorControllerParameterType.Float:
                case AnimatorControllerParameterType.Int:
                    // GetHit as float doesn't exist in animator states transitions. Yet, sometimes
                    // we include curves in animator states to animate a float named GetHit. If the
                    // parameter is defined as float we simply set its value to 1 / 0
                    break;
                case AnimatorControllerParameterType.Bool:
                    // In asset_controller.controller GetHit is defined as bool and with this value the 
                    // exit state of GetHit-animation is set.  GetHit variable doesn't exist in Asset_Character master crontroller.
                    m_Animator.SetBool("GetHit", getHit);
                    break;
                case AnimatorControllerParameterType.Trigger:                   
					// In AA GetHit is a trigger, so remove Get Hit from conditions.
                    m_Animator.SetTrigger("GetHit");
                    break;
                default:
                    // Reached only for a parameter type outside the four handled above.
                    throw new ArgumentOutOfRangeException();
            }
        }
    }

    public void SetHitIsHeavy(bool heavyHit)
    {
        // The guard skips controllers without HitIsHeavy, instead of letting Unity warn about a
        // missing parameter.
        if (!ContainsAnimatorParameter("HitIsHeavy"))
            return;
        m_Animator.SetBool("HitIsHeavy", heavyHit);
    }       

    public void SetKO(bool ko)
    {
        if (!ContainsAnimatorParameter("KO"))
            return;
        m_Animator.SetBool("KO", ko);
    }

    public void SetHitForce(HitForceDirectionType direction, float force)
    {
        if (HitForceLock)
        {
            return;
        }
        // The float name is HitForce_ followed by the enum member's name, so each direction needs
        // its own parameter in the controller.
        if (!ContainsAnimatorParameter("HitForce_" + direction))
        {
            return;
        }
        m_Animator.SetFloat("HitForce_" + direction, force);
    }

    public float GetHitForce(HitForceDirectionType direction)
    {
        // Returns 0 when that direction's float is not declared, the same value an unset float
        // reads.
        if (!ContainsAnimatorParameter("HitForce_" + direction))
        {
            return 0f;
        }
        return m_Animator.GetFloat("HitForce_" + direction);
    }

    public bool IsTumbling()
    {
        // The Tumble parameter only confirms the controller supports tumbling; its value is never
        // read. The result comes from layer 0's current state name.
        if (!ContainsAnimatorParameter("Tumble")) return false;
        return m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Tumble");
    }
    
    public bool IsHeavyHit()
    {
        if (!ContainsAnimatorParameter("HitIsHeavy")) return false;
        return m_Animator.GetBool("HitIsHeavy");
    }

    public void UpdateSpeed(float speed)
    {
        // Controllers using NoMovementBehaviour keep ActiveSpeed untouched. Without any
        // controller, the speed is written whenever the parameter exists.
        if (m_characterController != null && m_characterController.MovementBehaviour is CharacterBehaviour.NoMovementBehaviour)
        {
            return;
        }
        if (ContainsAnimatorParameter("ActiveSpeed"))
        {
            m_Animator.SetFloat("ActiveSpeed", speed);
        }
    }

    public void UpdatePushBack(float pushBack)
    {
        // Same rule as UpdateSpeed, applied to PushSpeed.
        if (m_characterController != null && m_characterController.MovementBehaviour is CharacterBehaviour.NoMovementBehaviour)
        {
            return;
        }
        if (ContainsAnimatorParameter("PushSpeed"))
        {
            m_Animator.SetFloat("PushSpeed", pushBack);
        }
    }

    public void UpdateAnimator()
    {
        // Evaluates the animator immediately without advancing time, so values set just before
        // this call show up at once.
        m_Animator.Update(0);
    }

    public bool ContainsAnimatorParameter(string animatorParameter)
    {
        // Case-sensitive search in the names cached by Awake.
        return m_animatorParameters != null && m_animatorParameters.Contains(animatorParameter);
    }

    public void AttackOneHanded()
    {
        // Fires without the parameter guard used by the optional parameters above.
        m_Animator.SetTrigger("Throw_OneHanded");
    }

    public void OnAttackAnimationFinished() //called from animation event
    {
        if (AttackAnimationFinished != null)
        {
            AttackAnimationFinished();
        }
    }

    public void ProjectileSpawn() //called from animation event
    {
        if (OnProjectileSpawn != null)
            OnProjectileSpawn();
    }

    public void ProjectileGrab() //called from animation event
    {
        if (OnProjectileGrab != null)
            OnProjectileGrab();
    }

    public void ProjectileStart() //called from animation event
    {
        if (OnProjectileStart != null)
            OnProjectileStart();
    }
    
    public void StartMovement() //called from animation event
    {
        if (OnStartMovement != null)
            OnStartMovement();
    }
    
    public void MovementFinished() //called from animation event
    {
        if (OnFinishMovement != null)
            OnFinishMovement();
    }

    /// <summary>
    /// Impact and Finish relay their events the same way as the animation-event methods above.
    /// </summary>
    public void Impact()
    {
        if (OnImpact != null)
            OnImpact();
    }

    public void Finish()
    {
        if (OnFinish != null)
            OnFinish();
    }

    /// <summary>
    /// Waits a random delay between min and max seconds; the defaults give 0 to 0.2 s. Invoke finds
    /// the target method by name, so renaming the two methods below stops it without a compile
    /// error. Each call schedules its own Invoke, and the last one to fire decides the bool.
    /// </summary>
    public void SetThreatStance(bool flag, float min = 0, float max = 0.2f) //random start for animation to be more lively in the lobby
    {
        if (flag) //activating threat stance
        {
            Invoke("ActivateThreatStanceDelayed", UnityEngine.Random.Range(min, max));
        }
        else
        {
            Invoke("DeactivateThreatStanceDelayed", UnityEngine.Random.Range(min, max));
        }
    }

    void ActivateThreatStanceDelayed()
    {
        m_Animator.SetBool("ThreatStance", true);
    }

    void DeactivateThreatStanceDelayed()
    {
        m_Animator.SetBool("ThreatStance", false);
    }
    
    internal void UseItem(bool start)
    {
        // Fires UseItem_Start or UseItem_End without checking that the parameter is declared.
        m_Animator.SetTrigger(start ? "UseItem_Start"
                                    : "UseItem_End");
    }

    public void SetTrigger(string str)
    {
        // Null or empty names are ignored; any other name goes straight to the Animator.
        if (string.IsNullOrEmpty(str))
            return;

        m_Animator.SetTrigger(str);
    }

    /// <summary>
    /// With fallback true (the default), a null anchor returns the root transform. In practice this
    /// only affects AnchorSpecial, since Awake fills the rest. With fallback false, AnchorSpecial
    /// can come back null. Unknown enum values always return the root.
    /// </summary>
    public Transform GetAnchor(AssetControllerAnchor anchor, bool fallback = true)
    {
        Transform res = null;

        switch (anchor)
        {
            case AssetControllerAnchor.AnchorTop:
                res = m_AnchorTop;
                break;
            case AssetControllerAnchor.AnchorFace:
                res = m_AnchorFace;
                break;
            case AssetControllerAnchor.AnchorCenter:
                res = m_AnchorCenter;
                break;
            case AssetControllerAnchor.AnchorProjectile:
                res = m_AnchorProjectile;
                break;
            case AssetControllerAnchor.AnchorSpineBone:
                res = m_AnchorSpineBone;
                break;
            case AssetControllerAnchor.AnchorHeadBone:
                res = m_AnchorHeadBone;
                break;
            case AssetControllerAnchor.AnchorSpecial:
                res = m_AnchorSpecial;
                break;;
            default:
                res = transform;
                break;
        }

        if (fallback)
            return (res == null) ? transform : res;

        return res;
    }

    public void HideAsset()
    {
        // GetComponentsInChildren skips inactive objects by default, so renderers under inactive
        // children keep their enabled state.
        var renderers = GetComponentsInChildren<Renderer>();
        if (renderers != null)
        {
            foreach (var renderer in renderers)
            {
                renderer.enabled = false;
            }
        }

        var shadowManager = GetComponent<ShadowManager>();
        if (shadowManager != null)
        {
            // Shadow meshes are hidden by deactivating their GameObjects rather than their
            // renderers.
            foreach (var staticRenderer in shadowManager._StaticShadowMesh)
            {
                staticRenderer.SetActive(false);
            }
            foreach (var dynamicRenderer in shadowManager._DynamicShadowMeshes)
            {
                dynamicRenderer.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Replaces {Size} in the sound name before playing it. Flocker models use the voice type from
    /// their balancing data; all other models use their size category's enum name. It returns
    /// quietly when there is no audio manager, the name is null or empty, or no model is set.
    /// </summary>
    public void PlaySoundWithSize(string sound)
    {
        AudioManager audioManager = DIContainer.GetAudioManager();
        if (audioManager == null)
        {
            return; 
        }
        
        if (sound == null || sound == string.Empty || m_model == null) return; 
        FlockerSharedGameData flocker = m_model as FlockerSharedGameData;
        
        if (flocker != null)
        {
            var soundToPlay = sound.Replace("{Size}", flocker.BalancingData.VoiceType.ToString());
            audioManager.PlayFromAsset(soundToPlay, gameObject, 0.5f, 0);
        }
        else
        {
            var soundToPlay = sound.Replace("{Size}", m_model.CharacterSize.ToString());
            audioManager.PlayFromAsset(soundToPlay, gameObject, 0.5f, 0);
        }

    }
}
