/*
 * Turns a drag gesture into an aimed shot preview for a flocker. DragStart moves the HUD under the
 * touch point and selects the attack marker named by the skill. Each Drag then checks the dead
 * zone, maps the drag length onto the behaviour's shooting range, turns the character away from
 * the drag, asks the attack behaviour for collision points and hands them to the current marker's
 * Display. The last hit character and prop are kept between Drag calls so that turn counters and
 * healthbars change only when the target changes; AbortDrag clears them, resets the facing and
 * hides the HUD. Instantiated markers are cached by id and reused.
 */
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;

public class ShootingHUD : MonoBehaviour
{
    /// <summary>
    /// Set by EnableAttackMarker. Drag draws through it on every call, so DragStart has to run
    /// first.
    /// </summary>
    private AttackMarkerBase m_currentAttackMarker;
    [SerializeField] private GameObject m_arrow;
    private Animator m_arrowAnimator;
    public List<GameObject> m_collisionMarkerSelfList;
    public List<GameObject> m_collisionMarkerTargetList;
    public float m_currentDragMagnitude;
    /// <summary>
    /// Chooses the dead zone: false uses m_minInitialDragThreshold and true uses
    /// m_dragCancelThreshold. It turns true only once the drag reaches m_dragCancelThreshold.
    /// </summary>
    private bool m_leftInitialThreshold = false;
    [SerializeField] private float m_minInitialDragThreshold = 0.2f;
    [SerializeField] private float m_dragCancelThreshold = 1.0f;
    private bool m_dragging;
    /// <summary>
    /// Together with m_minDrag, this drag interval is mapped linearly onto the behaviour's shooting
    /// range.
    /// </summary>
    private float m_maxDrag = 3.5f;
    /// <summary>
    /// Marker instances keyed by id. Each is created on first use and afterwards only switched
    /// active or inactive.
    /// </summary>
    private Dictionary<string, AttackMarkerBase> m_attackMarkers = new Dictionary<string, AttackMarkerBase>();
    /// <summary>
    /// Makes the skill name appear at most once per drag.
    /// </summary>
    private bool m_hasShownSkill;
    private BaseCharacterController m_lastHitCharacter;
    private ArenaProp m_lastHitProp;
    /// <summary>
    /// Multiplies the squared range that Drag passes to GetCollisionPoints.
    /// </summary>
    public float m_visualRangeFactor = 1.0f;
    public float m_minDrag = 1.0f;

    private void Awake()
    {
        m_dragging = false;

        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<ShootingHUD>(this);
        }

        // The HUD starts hidden, and AbortDrag hides it again.
        gameObject.SetActive(false);

        if (m_arrow != null)
        {
            m_arrowAnimator = m_arrow.GetComponent<Animator>();
        }
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<ShootingHUD>();
        }
    }

    /// <summary>
    /// Chooses the marker named by the skill, falling back to "AttackMarkerDefault", and
    /// deactivates every other cached marker. A marker that is not cached yet is loaded from the
    /// "AssetProviderCombat" provider and parented under the HUD with zero local offset and
    /// rotation and unit scale. It is then cached and initialised once. If the new object has no
    /// AttackMarkerBase, it is destroyed and the method returns with the previous marker still
    /// current.
    /// </summary>
    public void EnableAttackMarker(ICombatBehaviour behaviour)
    {
        string markerId = behaviour.SkillBalancing.AttackMarker;
        if (string.IsNullOrEmpty(markerId))
        {
            DIContainer.Logger.Error(GetType(), "Behaviour '" + behaviour.SkillBalancing.NameId + "' does not define an attack marker, using 'AttackMarkerDefault'.");
            markerId = "AttackMarkerDefault";
        }

        AttackMarkerBase newAttackMarker = null;
        foreach (KeyValuePair<string, AttackMarkerBase> entry in m_attackMarkers)
        {
            if (entry.Key.Equals(markerId))
            {
                newAttackMarker = entry.Value;
            }
            else
            {
                entry.Value.gameObject.SetActive(false);
            }
        }

        if (newAttackMarker == null)
        {
            GameObject attackMarkerAsset = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(markerId) as GameObject;
            GameObject newGameObject = Instantiate(attackMarkerAsset);
            if (newGameObject != null)
            {
                newGameObject.name = markerId;
                newGameObject.transform.SetParent(transform);
                newGameObject.transform.localPosition = Vector3.zero;
                newGameObject.transform.localEulerAngles = Vector3.zero;
                newGameObject.transform.localScale = Vector3.one;

                newAttackMarker = newGameObject.GetComponent<AttackMarkerBase>();
            }


            if (newAttackMarker == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to get attack marker for behaviour '" + behaviour.SkillBalancing.NameId + "'!");
                Destroy(newGameObject);
                return;
            }

            m_attackMarkers.Add(markerId, newAttackMarker);
            newAttackMarker.Init();
        }

        m_currentAttackMarker = newAttackMarker;
        m_currentAttackMarker.gameObject.SetActive(true);

        if (m_arrow != null)
        {
            // The arrow shows only for markers whose UseArrow is true.
            m_arrow.SetActive(m_currentAttackMarker.UseArrow);
        }
    }

    /// <summary>
    /// Finds only markers that EnableAttackMarker has already created; any other id gives null.
    /// </summary>
    public AttackMarkerBase GetAttackMarker(string markerId)
    {
        if (!m_attackMarkers.ContainsKey(markerId))
        {
            return null;
        }
        return m_attackMarkers[markerId];
    }

    public void DragStart(Vector3 nextPosition, FlockerCharacterController flocker)
    {
        m_dragging = true;
        // The HUD sits at Y 0 under the touch point until Drag moves it to the character.
        transform.position = new Vector3(nextPosition.x, 0, nextPosition.z);
        m_hasShownSkill = false;
        m_leftInitialThreshold = false;

        EnableAttackMarker(flocker.AttackBehaviour);
    }

    /// <summary>
    /// Reverses Drag's mapping from drag length to range, without clamping. With a shooting range
    /// of 2 to 10, drag from 1 to 3.5 and a target 6 away, ratio is 0.5 and the result is 1 + 0.5 ×
    /// 2.5 = 2.25. A target beyond the maximum range gives more than m_maxDrag, and the distance
    /// includes height.
    /// </summary>
    public float GetDragNeeded(Vector3 targetPos, FlockerCharacterController character)
    {
        // calculate drag magnitude needed for target position
        Vector3 target = targetPos - character.transform.position;
        float currentRange = target.magnitude;
        float ratio = (currentRange - character.AttackBehaviour.ShootingMinRange) / (character.AttackBehaviour.ShootingMaxRange - character.AttackBehaviour.ShootingMinRange);
        float dragMagnitude = m_minDrag + ratio * (m_maxDrag - m_minDrag);


        return dragMagnitude;
    }

    /// <summary>
    /// Returns true when a preview was drawn. It returns false when no drag is running, or when the
    /// drag fell back into the dead zone, which also aborts the drag.
    /// </summary>
    public bool Drag(Vector3 delta, FlockerCharacterController character, float dragMagnitude)
    {
        if (!m_dragging)
        {
            if (m_lastHitCharacter != null)
            {
                m_lastHitCharacter.HideTurnCounter(false);
                m_lastHitCharacter = null;
            }

            return false;
        }

        // The tilt this Y value gives LookAt is removed again when pitch and roll are zeroed
        // below.
        delta.y = 0.5f;

        // check if user is back inside dead zone
        if ((!m_leftInitialThreshold && dragMagnitude < m_minInitialDragThreshold) || (m_leftInitialThreshold && dragMagnitude < m_dragCancelThreshold))
        {
            AbortDrag(character);
            return false;
        }
        else if (!m_leftInitialThreshold && dragMagnitude >= m_dragCancelThreshold)
        {
            m_leftInitialThreshold = true;
        }

        FlockerTeam teamForFlocker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(character);

        SetCharacterAiming(character, teamForFlocker);
        // Clamping keeps the factor computed below between 0 and 1.
        dragMagnitude = Mathf.Clamp(dragMagnitude, m_minDrag, m_maxDrag);

        // The skill name is shown only while the character's TurnCounter is below 1.
        if (character.TurnCounter < 1 && !m_hasShownSkill)
        {
            CombatSkillBalancingData skillData = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(character.BalancingData.CombatSkill);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().ShowSkillName(DIContainer.GetLocaService().Tr(skillData.LocaID + "_name"));
            m_hasShownSkill = true;
        }

        // With drag 2.25 and a drag range of 1 to 3.5, factor is 0.5; with a shooting range of 2
        // to 10, the visual range is 6. m_currentDragMagnitude stores that range, not the drag
        // length.
        float factor = (dragMagnitude - m_minDrag) / (m_maxDrag - m_minDrag);
        float visualRange = ((character.AttackBehaviour.ShootingMaxRange - character.AttackBehaviour.ShootingMinRange)) * factor
            + character.AttackBehaviour.ShootingMinRange;

        m_currentDragMagnitude = visualRange;

        SetAimingStrength(teamForFlocker, factor);

        // The character faces away from the drag direction and then keeps only its yaw. The HUD
        // copies that yaw and follows the character while keeping its own height.
        character.transform.LookAt(delta + character.transform.position);
        character.transform.Rotate(0.0f, 180.0f, 0.0f);
        character.transform.eulerAngles = new Vector3(0.0f, character.transform.eulerAngles.y, 0.0f);
        transform.eulerAngles = character.transform.eulerAngles;
        transform.position = UnityHelper.WithY(character.transform.position, transform.position.y);
        character.GetAssetController().transform.localEulerAngles = Vector3.zero;

        RaycastHit hit;
        List<ShootingHUDCollisionInformationElement> retList = new List<ShootingHUDCollisionInformationElement>();

        // A visual range of 6 with a factor of 1 passes 36.
        character.AttackBehaviour.GetCollisionPoints(visualRange * visualRange * m_visualRangeFactor, ref retList, out hit);

        BaseCharacterController hitCharacter = null;
        ArenaProp hitProp = null;

        // With no hit, transform is null and both targets stay null. Each lookup tries the hit
        // object first, then its parent.
        if (hit.transform)
        {
            hitCharacter = hit.transform.GetComponent<BaseCharacterController>();

            if (hitCharacter == null && hit.transform.parent != null)
            {
                hitCharacter = hit.transform.parent.GetComponent<BaseCharacterController>();
            }

            hitProp = hit.transform.GetComponent<ArenaProp>();

            if (hitProp == null && hit.transform.parent != null)
            {
                hitProp = hit.transform.parent.GetComponent<ArenaProp>();
            }
        }

        // Turn counters are toggled only when the target changes, not on every call.
        if (m_lastHitCharacter != hitCharacter)
        {
            if (m_lastHitCharacter != null)
            {
                m_lastHitCharacter.HideTurnCounter(false);
            }

            if (hitCharacter != null)
            {
                hitCharacter.ShowTurnCounter(true, false);
            }

            m_lastHitCharacter = hitCharacter;
        }

        // This is called even when nothing is hit, with a null character.
        character.AttackBehaviour.CollectHealthChange(hitCharacter, hit.point);
        character.AttackBehaviour.UpdateHealthChanges();

        if (m_lastHitProp != hitProp)
        {
            if (m_lastHitProp != null)
            {
                m_lastHitProp.HideHealthbar();
            }

            if (hitProp != null)
            {
                // The damage estimate is computed when the prop becomes the target and is not
                // refreshed while it stays the target.
                hitProp.ShowHealthbar(character.AttackBehaviour.GetEstimatedDealtDamage(character.CurrentDamage, hit.point, hitProp));
            }

            m_lastHitProp = hitProp;
        }
        character.AttackBehaviour.CollectHealthChange(hitProp, hit.point);

        m_currentAttackMarker.Display(retList, character);

        return true;
    }

    /// <summary>
    /// Undoes what Drag showed: health previews, the turn counter highlight and the prop healthbar.
    /// In PvP, a flocker of the opponent team is turned to yaw 180; any other character is turned
    /// to zero. The animator state is then set to Active or Exhausted from TurnAvailable, gameplay
    /// aborts input, and the HUD hides.
    /// </summary>
    public void AbortDrag(FlockerCharacterController character)
    {
        // unhighlight last hit character
        if (m_lastHitCharacter != null)
        {
            m_lastHitCharacter.AttackBehaviour.DisableHealthChange();
            m_lastHitCharacter.HideTurnCounter(false);
            m_lastHitCharacter = null;
        }

        if (m_lastHitProp != null)
        {
            m_lastHitProp.HideHealthbar();
            m_lastHitProp = null;
        }

        // hacky super-hack: determine team, since local char doesn't have those anywhere at the moment
        CoreGamePlayBase gameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        if (character != null)
        {
            Vector3 lookDirection = Vector3.zero;
            if (gameplay != null && gameplay is CoreGamePlayPvP)
            {
                FlockerTeam teamForFlocker = gameplay.GetTeamForFlocker(character);
                if (teamForFlocker != null)
                {
                    if (teamForFlocker == (gameplay as CoreGamePlayPvP).m_opponentFlockerTeam)
                    {
                        lookDirection = new Vector3(0, 180.0f, 0);
                    }
                }
            }

            character.AttackBehaviour.DisableHealthChange();
            character.transform.localEulerAngles = lookDirection;
            character.SetRivalingBoolTrue(character.TurnAvailable ? "Active" : "Exhausted");
        }

        if (gameplay != null)
        {
            gameplay.AbortPlayerInput();
        }

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps a drag length linearly onto the shooting range and clamps the result. factorX is the
    /// slope and factorC the offset, so m_minDrag gives the minimum range and m_maxDrag the
    /// maximum. With a range of 2 to 10 and drag from 1 to 3.5, factorX is 3.2 and factorC is -1.2,
    /// so 2.25 gives 6 and 5 gives 14.8, which is clamped to 10.
    /// </summary>
    public virtual float CalculateRange(float range, BaseCharacterController bcc)
    {
        float factorX = (bcc.AttackBehaviour.ShootingMaxRange - bcc.AttackBehaviour.ShootingMinRange) / (m_maxDrag - m_minDrag);
        float factorC = bcc.AttackBehaviour.ShootingMinRange - factorX * m_minDrag;
        float value = factorX * range + factorC;

        if (value < bcc.AttackBehaviour.ShootingMinRange)
        {
            value = bcc.AttackBehaviour.ShootingMinRange;
        }

        if (value > bcc.AttackBehaviour.ShootingMaxRange)
        {
            value = bcc.AttackBehaviour.ShootingMaxRange;
        }

        return value;
    }

    /// <see cref="http://stackoverflow.com/a/1088058"/>
    public static Vector2[] IntersectionPoint(Vector2 p1, Vector2 p2, Vector2 sc, float r)
    {
        // Solves |p1 + mu(p2 - p1) - sc|² = r² as a·mu² + b·mu + c = 0 and keeps roots strictly
        // between 0 and 1, so only points inside the segment count. For example, p1 (0,0), p2
        // (4,0), centre (2,0) and r 1 give a = 16, b = -16, c = 3, roots 0.75 and 0.25, and points
        // (3,0) and (1,0).
        Vector2[] res;
        float a, b, c, mu1, mu2;

        Vector2 direction = p2 - p1;
        a = direction.x * direction.x + direction.y * direction.y;
        b = 2 * (direction.x * (p1.x - sc.x) + direction.y * (p1.y - sc.y));

        c = sc.x * sc.x + sc.y * sc.y;
        c += p1.x * p1.x + p1.y * p1.y;
        c -= 2 * (sc.x * p1.x + sc.y * p1.y);
        c -= r * r;

        float i = b * b - 4 * a * c;

        // A zero-length segment or a negative discriminant yields an empty array.
        if (Mathf.Abs(a) < float.Epsilon || i < 0)
        {
            return new Vector2[0];
        }

        mu1 = (-b + Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);
        mu2 = (-b - Mathf.Sqrt(b * b - 4 * a * c)) / (2 * a);

        if ((0 < mu1) && (mu1 < 1) && ((mu2 < 0) || (mu2 > 1)))
        {
            res = new Vector2[1];
            res[0] = p1 + (p2 - p1) * mu1;
        }
        else if ((0 < mu2) && (mu2 < 1) && ((mu1 < 0) || (mu1 > 1)))
        {
            res = new Vector2[1];
            res[0] = p1 + (p2 - p1) * mu2;
        }
        else if ((0 < mu1) && (mu1 < 1) && (0 < mu2) && (mu2 < 1))
        {
            // Equal roots mean the segment just touches the circle, so one point is returned.
            if (mu1 == mu2)
            {
                res = new Vector2[1];
                res[0] = p1 + (p2 - p1) * mu1;
            }
            else
            {
                res = new Vector2[2];
                res[0] = p1 + (p2 - p1) * mu1;
                res[1] = p1 + (p2 - p1) * mu2;
            }
        }
        else
        {
            res = new Vector2[0];
        }
        return res;
    }

    public float GetMaxDrag()
    {
        return m_maxDrag;
    }

    /// <summary>
    /// The team argument is not used; only the "Aiming" state is set.
    /// </summary>
    public void SetCharacterAiming(FlockerCharacterController character, FlockerTeam team)
    {
        character.SetRivalingBoolTrue("Aiming");
    }

    public void SetAimingStrength(FlockerTeam team, float factor)
    {
        // factor is the 0-to-1 value from Drag. Nothing happens while the arrow is hidden or has
        // no Animator.
        if (m_arrow != null && m_arrow.activeSelf && m_arrowAnimator != null)
        {
            m_arrowAnimator.SetFloat("AimingStrength", factor);
        }
    }
}
