/*
 * Adapts an effect to the size class of the character it belongs to. Adjust reads the
 * BaseCharacterController on the anchor object and maps it to one of nine VFXCharacterSizeType
 * values: a flocker's balancing size, or the pig size for any other controller. It then applies
 * that type by the serialized method: replacing local scale, offsetting local position, or passing
 * the type to an Animator. The vectors come from a dictionary filled in Awake from nine serialized
 * fields, so Awake must have run before Adjust.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class to adjust the visual effect build from size type.
/// </summary>
[Serializable]
public class VFXSizeTypeMapping
{
    /// <summary>
    /// Pairs a size type with a scale vector; the handler below keeps its values in separate fields
    /// instead.
    /// </summary>
    public VFXSizeTypeHandler.VFXCharacterSizeType m_SizeType;
    public Vector3 m_Scale;
}

/// <summary>
/// Class for size type visual effects.
/// </summary>
public class VFXSizeTypeHandler : BaseVFXHandler
{
    /// <summary>
    /// Chooses how Adjust applies the mapped vector; Unity stores the selected value as its
    /// integer, so reordering these members changes existing setups.
    /// </summary>
    public enum VFXSizeScalingMethod
    {
        Scale,
        Position,
        Animator
    }

    /// <summary>
    /// Enum which defines the different types for the visual effects.
    /// </summary>
    public enum VFXCharacterSizeType
    {
        /// <summary>
        /// Order matters: Animator mode sends the member's integer value as the SizeType parameter,
        /// from 0 for FlockerRegular to 8 for PigHuge.
        /// </summary>
        FlockerRegular,
        FlockerSmall,
        FlockerStrong,
        FlockerTall,
        FlockerFat,
        PigSmall,
        PigMedium,
        PigLarge,
        PigHuge
    }

    [SerializeField]
    private VFXSizeScalingMethod m_method;

    /// <summary>
    /// Built in Awake; Vector3 is a struct, so later changes to the fields below are not seen by
    /// Adjust.
    /// </summary>
    private Dictionary<VFXCharacterSizeType, Vector3> m_mappings;

    /// <summary>
    /// Used as local scale in Scale mode and as an additive local offset in Position mode; the
    /// default of one changes nothing in Scale mode but adds one unit per axis in Position mode.
    /// </summary>
    [SerializeField]
    private Vector3 m_flockerRegular = Vector3.one;

    [SerializeField]
    private Vector3 m_flockerSmall = Vector3.one;

    [SerializeField]
    private Vector3 m_flockerStrong = Vector3.one;

    [SerializeField]
    private Vector3 m_flockerTall = Vector3.one;

    [SerializeField]
    private Vector3 m_flockerFat = Vector3.one;

    [SerializeField]
    private Vector3 m_pigSmall = Vector3.one;

    [SerializeField]
    private Vector3 m_pigMedium = Vector3.one;

    [SerializeField]
    private Vector3 m_pigLarge = Vector3.one;

    [SerializeField]
    private Vector3 m_pigHuge = Vector3.one;

    private void Awake()
    {
        m_mappings = new Dictionary<VFXCharacterSizeType, Vector3>();
        m_mappings.Add(VFXCharacterSizeType.FlockerRegular, m_flockerRegular);
        m_mappings.Add(VFXCharacterSizeType.FlockerSmall, m_flockerSmall);
        m_mappings.Add(VFXCharacterSizeType.FlockerStrong, m_flockerStrong);
        m_mappings.Add(VFXCharacterSizeType.FlockerTall, m_flockerTall);
        m_mappings.Add(VFXCharacterSizeType.FlockerFat, m_flockerFat);
        m_mappings.Add(VFXCharacterSizeType.PigSmall, m_pigSmall);
        m_mappings.Add(VFXCharacterSizeType.PigMedium, m_pigMedium);
        m_mappings.Add(VFXCharacterSizeType.PigLarge, m_pigLarge);
        m_mappings.Add(VFXCharacterSizeType.PigHuge, m_pigHuge);
    }

    public override void Adjust(GameObject anchorObject, Dictionary<string, object> parameters)
    {
        // Get character controller
        BaseCharacterController character = anchorObject.GetComponent<BaseCharacterController>();
        // Only the anchor object itself is searched; without a controller on it nothing changes.
        if (character == null)
        {
            return;
        }

        // Get scaling type
        VFXCharacterSizeType type = GetSizeType(character);

        // Apply scaling
        switch (m_method)
        {
            case VFXSizeScalingMethod.Scale:
                AdjustScaleDirectly(type);
                break;
            case VFXSizeScalingMethod.Position:
                AdjustPositionDirectly(type);
                break;
            case VFXSizeScalingMethod.Animator:
                AdjustScaleThroughAnimator(type);
                break;
        }
    }

    /// <summary>
    /// Replaces the whole local scale with the mapped vector.
    /// </summary>
    private void AdjustScaleDirectly(VFXCharacterSizeType sizeType)
    {
        if (!m_mappings.ContainsKey(sizeType))
        {
            return;
        }

        this.transform.localScale = m_mappings[sizeType];
    }

    private void AdjustPositionDirectly(VFXCharacterSizeType sizeType)
    {
        if (!m_mappings.ContainsKey(sizeType))
        {
            return;
        }

        // Adds to the current position, so repeated Adjust calls accumulate: an offset of (0, 0.5,
        // 0) applied twice moves the object up by 1.
        this.transform.localPosition += m_mappings[sizeType];
    }

    private void AdjustScaleThroughAnimator(VFXCharacterSizeType sizeType)
    {
        // The Animator must be on this same object.
        Animator myAnimator = this.GetComponent<Animator>();
        if (myAnimator == null)
        {
            return;
        }

        myAnimator.SetInteger("SizeType", (int)sizeType);
    }

    /// <summary>
    /// Any controller that is not a FlockerCharacterController is handled as a
    /// PigCharacterController.
    /// </summary>
    private VFXCharacterSizeType GetSizeType(BaseCharacterController character)
    {
        if (character is FlockerCharacterController)
        {
            return GetFlockerSizeType(character as FlockerCharacterController);
        }
        else
        {
            return GetPigSizeType(character as PigCharacterController);
        }
    }

    private VFXCharacterSizeType GetFlockerSizeType(FlockerCharacterController flocker)
    {
        VFXCharacterSizeType type = VFXCharacterSizeType.PigSmall;

        // Regular, Strong, Fat and Tall map directly; every other size, pig sizes included,
        // becomes FlockerSmall, so the PigSmall initial value is overwritten on every path.
        switch (flocker.BalancingData.CharacterSize)
        {
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Regular:
                type = VFXCharacterSizeType.FlockerRegular;
                break;
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Strong:
                type = VFXCharacterSizeType.FlockerStrong;
                break;
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Fat:
                type = VFXCharacterSizeType.FlockerFat;
                break;
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.Tall:
                type = VFXCharacterSizeType.FlockerTall;
                break;
            default:
                type = VFXCharacterSizeType.FlockerSmall;
                break;
        }

        return type;
    }

    private VFXCharacterSizeType GetPigSizeType(PigCharacterController pig)
    {
        VFXCharacterSizeType type = VFXCharacterSizeType.PigSmall;

        // The size comes from the combatant's data object, not from balancing data; Medium, Large
        // and Huge map directly and every other size becomes PigSmall.
        switch (pig.Combatant.DataObject.CharacterSize)
        {
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.MediumPig:
                type = VFXCharacterSizeType.PigMedium;
                break;
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.LargePig:
                type = VFXCharacterSizeType.PigLarge;
                break;
            case PELVAVIO.Shared.vLatest.BalancingData.CharacterSizeType.HugePig:
                type = VFXCharacterSizeType.PigHuge;
                break;
            default:
                type = VFXCharacterSizeType.PigSmall;
                break;
        }

        return type;
    }
}
