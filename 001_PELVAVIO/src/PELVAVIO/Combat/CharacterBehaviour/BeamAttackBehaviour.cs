/*
 * Drives a beam skill: while aiming, it sweeps the attack marker's volume to highlight the pigs
 * and props inside the beam, and when the attack runs it sweeps once more to apply the hits. Init
 * reads the ranges, the beam duration and the DelayExecution and AllowPush flags.
 * GetCollisionPoints runs during aiming and keeps the targeted lists in step with what the sweep
 * currently touches. Execute prepares the attack and subscribes StartActualExecution to the asset
 * controller's OnFinishMovement, and that handler starts the ExecuteBeam coroutine. Execute clears
 * m_attackFinished and only the end of ExecuteBeam sets it again, so calling Execute while a beam
 * is running does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Sweep volume, speed and last parameters are shared by Execute, StartActualExecution,
    /// ExecuteBeam and GetVFXParameters, so one instance handles one beam at a time.
    /// </summary>
    public class BeamAttackBehaviour : BaseAttackBehaviour
    {
        #region Attack preparation

        #region Visuals

        /// <summary>
        /// Rigidbody of the attack marker's sweep volume, looked up lazily from the ShootingHUD. It
        /// stays null when the configured marker is not an AttackMarkerWhite.
        /// </summary>
        protected Rigidbody m_AttackMarkerSweepTestVolume;

        #endregion
        
        #endregion
        #region Attack execution

        /// <summary>
        /// Speed passed to Execute. ExecuteBeam uses it as the sweep direction and KnockBack uses
        /// it as the push direction.
        /// </summary>
        protected Vector3 m_speed;
        /// <summary>
        /// Copy of the parameters built in Execute (speed, lastAttackInTurn and, when the volume is
        /// resolved, endpoint). CleanUpAttackState resets it to an empty dictionary.
        /// </summary>
        protected Dictionary<string, object> m_lastParameters;

        /// <summary>
        /// Seconds that ExecuteBeam waits after applying its hits before the attack counts as
        /// finished.
        /// </summary>
        protected float m_beamDuration;
        protected bool m_delayExecution;
        protected bool m_allowPush;

        /// <summary>
        /// Pigs whose turn counter this behaviour showed during aiming, kept so the counter can be
        /// hidden again when they leave the beam.
        /// </summary>
        private List<PigCharacterController> m_targetedCharacters = new List<PigCharacterController>();
        private List<ArenaProp> m_targetedProps = new List<ArenaProp>();

        #endregion

        #region IBaseAttackBehaviour

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            ICombatBehaviour result = base.Init(characterController, skillBalancing);
            // A global gameplay value replaces a range only when its key exists; otherwise the
            // current value is kept.
            m_shootingMaxRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeBeam", out float maxRange) ? maxRange : m_shootingMaxRange;
            m_shootingMinRange = DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeBeam", out float minRange) ? minRange : m_shootingMinRange;

            string strTemp;
            // A missing key or a value that float.TryParse rejects both give a duration of 0, so
            // ExecuteBeam finishes without waiting.
            if (!skillBalancing.Parameters.TryGetValue("BeamDuration", out strTemp) || !float.TryParse(strTemp, out m_beamDuration))
            {
                m_beamDuration = 0;
            }

            // Both flags depend only on the key being present. The parameter's value is never
            // read, so any value, including "false", turns them on.
            m_delayExecution = skillBalancing.Parameters.ContainsKey("DelayExecution");
            m_allowPush = skillBalancing.Parameters.ContainsKey("AllowPush");

            return result;
        }

        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
        {
            if (list == null)
            {
                list = new List<ShootingHUDCollisionInformationElement>();
            }

            // The target marker is added before the sweep volume is checked, so it is listed even
            // when the method returns early.
            Vector3 endPosition = GetSpeedVector(range, CharacterController);
            // hitInfo is never filled from the sweep, so callers always get a default RaycastHit.
            hitInfo = new RaycastHit();
            list.Add(new ShootingHUDCollisionInformationElement(ShootingHUDInformationEnum.TargetMarker, endPosition, Vector3.zero));

            // The sweep volume is looked up once and cached. If the marker is not an
            // AttackMarkerWhite it stays null and no sweep is done.
            if (m_AttackMarkerSweepTestVolume == null)
            {
                var marker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShootingHUD>().GetAttackMarker(SkillBalancing.AttackMarker);
                if (marker != null && marker is AttackMarkerWhite)
                {
                    m_AttackMarkerSweepTestVolume = (marker as AttackMarkerWhite).GetSweeptTestVolume();
                }
                else
                {
                    m_AttackMarkerSweepTestVolume = null;
                }
            }

            if (m_AttackMarkerSweepTestVolume == null)
                return;
            
            // The volume is activated and then swept along the vector from GetSpeedVector.
            m_AttackMarkerSweepTestVolume.gameObject.SetActive(true);
            var sweepHits = m_AttackMarkerSweepTestVolume.SweepTestAll(endPosition);

            // Fresh lists for this call. A pig hit through several colliders can appear in targets
            // more than once.
            List<PigCharacterController> targets = new List<PigCharacterController>();
            List<ArenaProp> props = new List<ArenaProp>();
            foreach (var hit in sweepHits)
            {
                // A hit on a child collider is traced to its pig through the parent of the
                // AssetController.
                PigCharacterController pigCtrl = hit.transform.GetComponent<PigCharacterController>();
                if (pigCtrl == null)
                {
                    var assetCtrl = hit.transform.GetComponent<AssetController>();
                    if (assetCtrl != null)
                    {
                        // this cast should be OK since every object with an asset controller is either flocker or pig 
                        pigCtrl = assetCtrl.transform.parent.GetComponent<PigCharacterController>();
                    }
                }
                
                // A pig counts as a target only when its capsule collider is on the Interactables
                // layer. A pig on another layer is dropped and is not checked as a prop either.
                if (pigCtrl != null)
                {
                    // We found a pig
                    if (pigCtrl.GetCapsuleCollider().gameObject.layer == LayerMask.NameToLayer("Interactables"))
                    {
                        targets.Add(pigCtrl);
                    }
                }
                else
                {
                    // A hit that is not a pig is checked for an ArenaProp, first on the hit object
                    // and then on its parents.
                    var prop = hit.transform.GetComponent<ArenaProp>();
                    if (prop == null)
                    {
                        prop = hit.transform.GetComponentInParent<ArenaProp>();
                    }

                    if (prop != null)
                    {
                        // We found a prop
                        props.Add(prop);
                    }
                }
            }
            
            // handle targeted pigs
            for (int i = m_targetedCharacters.Count - 1; i >= 0; --i)
            {
                // The backwards walk lets RemoveAt run inside the loop without skipping entries. A
                // pig that is no longer swept has its counter hidden and is removed from tracking.
                if (targets.Contains(m_targetedCharacters[i])) continue;

                // remove targeted pigs that are not inside the beam range anymore
                m_targetedCharacters[i].HideTurnCounter();
                m_targetedCharacters.RemoveAt(i);
            }

            foreach (var candidate in targets)
            {
                // Health change is collected for every swept pig on every call, including
                // duplicates and pigs already tracked. Only the turn counter display is limited to
                // new pigs.
                CollectHealthChange(candidate, CharacterController.transform.position);
                // A pig whose counter is already showing for another reason is not tracked, so
                // this method will never hide that counter.
                if (m_targetedCharacters.Contains(candidate) || candidate.IsTurnCounterShowing())
                {
                    continue;
                }

                candidate.ShowTurnCounter(hideAutomatically: true, showInitial: false);
                m_targetedCharacters.Add(candidate);
            }
            
            // handle targeted props
            for (int i = m_targetedProps.Count - 1; i >= 0; --i)
            {
                // Props are reconciled the same way, but they have no marker to hide.
                if (props.Contains(m_targetedProps[i])) continue;
                
                // remove targeted props that are not inside the beam range anymore
                m_targetedProps.RemoveAt(i);
            }
            
            foreach (var prop in props)
            {
                CollectHealthChange(prop, CharacterController.transform.position);
                if (m_targetedProps.Contains(prop))
                {
                    continue;
                }

                m_targetedProps.Add(prop);
            }
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // Only one beam runs per behaviour at a time. A call made before the previous beam
            // sets m_attackFinished returns at once and changes nothing.
            if (!m_attackFinished)
                yield break;
            m_attackFinished = false;

            CharacterController.HasUsedSkill = true;
            
            // Same lazy lookup as in GetCollisionPoints, for when Execute runs without a preview.
            if (m_AttackMarkerSweepTestVolume == null)
            {
                var marker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShootingHUD>().GetAttackMarker(SkillBalancing.AttackMarker);
                if (marker != null && marker is AttackMarkerWhite)
                {
                    m_AttackMarkerSweepTestVolume = (marker as AttackMarkerWhite).GetSweeptTestVolume();
                }
                else
                {
                    m_AttackMarkerSweepTestVolume = null;
                }
            }
            
            // move the anchor where we are going to throw the bird to the position the aiming point is
            var anchor = CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial);
            // The special anchor takes the sweep volume's rotation and, where possible, its
            // position, so the beam starts where the aiming marker is. This relies on the sweep
            // volume having been resolved.
            anchor.transform.rotation = m_AttackMarkerSweepTestVolume.transform.rotation;
            // if the anchor and the characters transform are the same object, then changing the rotation would also change the position of the anchor.
            if (anchor != CharacterController.transform)
            {
                anchor.transform.position = m_AttackMarkerSweepTestVolume.transform.position;
            }

            // Execute
            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }

            // Dictionary.Add throws if the key already exists, so the caller's parameters must not
            // already hold speed, lastAttackInTurn or endpoint. These entries are also written
            // into the caller's own dictionary.
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);
            if (m_AttackMarkerSweepTestVolume != null)
            {
                // The endpoint is where the beam meets the arena border. GetVFXParameters turns it
                // into the beam length.
                parameters.Add("endpoint", GetEndPoint(m_AttackMarkerSweepTestVolume.transform.position, m_AttackMarkerSweepTestVolume.transform.forward));
            }

            // A separate copy is kept so that later changes to the caller's dictionary do not
            // reach the effects triggered at impact.
            m_lastParameters = new Dictionary<string, object>(parameters);
            // play vfx charge animation
            TriggerVisualEffect(VFXTrigger.Start);

            // prepare the attack effects for impact
            PrepareAttackEffects(speed, lastAttackInTurn, m_lastParameters);

            // keep speed, it will be needed when effects trigger
            m_speed = speed;
            
            // start moving to correct spot
            // trigger animation
            if (!CharacterController.GetAssetController().m_Animator.GetBool("Active"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Active", true);
            }

            if (!CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Aiming", true);
            }

            // The get-hit animation stays suppressed until StartActualExecution turns it back on.
            CharacterController.SkipGetHitAnimation = true;
            // Removing before adding leaves exactly one subscription, even when an earlier Execute
            // never reached StartActualExecution.
            CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;
            CharacterController.GetAssetController().OnFinishMovement += StartActualExecution;
            // StartActualExecution runs once the asset controller raises OnFinishMovement. This
            // coroutine does not wait for that and ends after firing the Start state.
            CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);
            // trigger sounds
            TriggerVisualEffect(VFXTrigger.MovementStarted);
            FireStateReachedEvent(CombatBehaviourState.Start);
        }

        protected Vector3 GetEndPoint(Vector3 origin, Vector3 direction)
        {
            RaycastHit hit;
            // Casts up to 100 units against the ArenaBorders layer only. Example: origin (0, 1,
            // 0), direction (0, 0, 1) and a border hit at (0, 1, 35) return (0, 0, 35). With no
            // border in range the result is (0, 1, 20), which keeps the origin's height.
            if (!Physics.Raycast(origin, direction, out hit, 100, 1 << LayerMask.NameToLayer("ArenaBorders")))
            {
                return origin + direction * 20;
            }
            else
            {
                return new Vector3(hit.point.x, 0, hit.point.z);
            }
        }

        // Start to fire the beam
        private void StartActualExecution()
        {
            // The beam has no travel time, so it reaches its position as soon as it fires.
            TriggerAttackEffects(AttackEffectTriggers.PositionReached, m_lastParameters);
            TriggerVisualEffect(VFXTrigger.MovementFinished);

            // trigger animation
            if (CharacterController.GetAssetController().m_Animator.GetBool("Aiming"))
            {
                CharacterController.GetAssetController().m_Animator.SetBool("Aiming", false);
            }

            CharacterController.SkipGetHitAnimation = false;
            // Unsubscribing here makes the handler run only once per Execute.
            CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;

            FireStateReachedEvent(CombatBehaviourState.Impact);

            // The beam runs as a coroutine on the character controller, using the speed stored by
            // Execute.
            CharacterController.StartCoroutine(ExecuteBeam(m_speed));
        }

        // this is the sweep rect, which visualizes our attack
        private IEnumerator ExecuteBeam(Vector3 speed)
        {
            // Calculate the attack rect and find hits...
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShootingHUD>().gameObject.SetActive(true);
            // The HUD and the sweep volume are enabled only for the duration of the sweep and are
            // disabled again right after it.
            m_AttackMarkerSweepTestVolume.gameObject.SetActive(true);
            RaycastHit[] hits = m_AttackMarkerSweepTestVolume.SweepTestAll(speed.normalized);
            m_AttackMarkerSweepTestVolume.gameObject.SetActive(false);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ShootingHUD>().gameObject.SetActive(false);

            // A working copy of the hits, so props and spectators can be removed while pigs and
            // PvP targets stay for the second pass.
            List<RaycastHit> filteredHits = new List<RaycastHit>(hits);

            // Loop from the end to filter out arena props 
            for (int i = filteredHits.Count - 1; i >= 0; i--)
            {
                var prop = filteredHits[i].transform.GetComponent<ArenaProp>();
                if (prop != null)
                {
                    // Every prop hit is removed from the list. A range-activated prop takes an
                    // impact, a power-up prop is handled only when the attacker is a flocker, and
                    // any other prop is skipped.
                    if (prop.GetBalancing().RangeActivation)
                    {
                        UpdateHitImpactProp(prop, filteredHits[i].point);
                    }
                    else if (prop.GetBalancing().Parameters.ContainsKey("PowerUp") && CharacterController is FlockerCharacterController)
                    {
                        // The skill parameter IgnorePowerUpCollection switches from collecting the
                        // power-up to applying the AffectPowerUp effect to it.
                        if (SkillBalancing.Parameters.ContainsKey("IgnorePowerUpCollection"))
                        {
                            // We deal with the prop as if we do not interact with it but flower...
                            UpdateHitImpactPowerUp(prop, AttackEffectTriggers.AffectPowerUp);
                        }
                        else
                        {
                            (CharacterController as FlockerCharacterController).CollisionWithTriggerProp(prop);
                            prop.Hit(CharacterController.gameObject);
                        }
                    }
                    filteredHits.RemoveAt(i);
                }
                else
                {
                    var spec = filteredHits[i].transform.GetComponent<Spectator>();
                    if (spec != null)
                    {
                        UpdateHitImpactSpectator(spec, filteredHits[i].point);
                        filteredHits.RemoveAt(i);

                        // With DelayExecution, each spectator hit is followed by a one-frame wait
                        // before the loop continues.
                        if (m_delayExecution)
                        {
                            yield return null;
                        }
                    }
                }
            }

            // After processing props let us create particle trails to all character we hit...
            foreach (var item in filteredHits)
            {
                var pig = item.transform.GetComponent<PigCharacterController>();
                if (pig == null)
                {
                    var assetCtrl = item.transform.GetComponent<AssetController>();
                    if (assetCtrl != null)
                    {
                        // this cast should be ok since every object with an asset controller is either flocker or pig 
                        pig = assetCtrl.transform.parent.GetComponent<PigCharacterController>();
                    }
                }

                if (pig != null)
                {
                    UpdateHitImpactPig(pig, item.point, false, m_lastParameters);
                }
                
                // The same hit can cause both a pig impact and a PvP impact when its object also
                // carries a FlockerTeam component.
                var pvp = item.transform.GetComponent<FlockerTeam>();
                if (pvp != null)
                {
                    UpdateHitImpactPvP(pvp, CharacterController.CurrentDamage, item.point);
                }
            }

            // The beam lingers for m_beamDuration seconds before the behaviour accepts the next
            // Execute.
            if (m_beamDuration > 0)
            {
                yield return new WaitForSeconds(m_beamDuration);
            }

            // Clean up
            m_attackFinished = true;
        }

        /// <summary>
        /// Forgets the tracked pigs and props without hiding the turn counters that
        /// GetCollisionPoints showed.
        /// </summary>
        public void ClearTargetList()
        {
            if (m_targetedCharacters != null)
            {
                m_targetedCharacters.Clear();
            }
            if (m_targetedProps != null)
            {
                m_targetedProps.Clear();
            }
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Removing the handler covers an attack cleaned up before OnFinishMovement fired, so a
            // later movement will not start this beam.
            CharacterController.GetAssetController().OnFinishMovement -= StartActualExecution;

            // With an empty dictionary, GetVFXParameters adds no length until the next Execute.
            m_lastParameters = new Dictionary<string, object>();

            // The base is always called with moved set to false, whatever value was passed in.
            base.CleanUpAttackState(false, callBase);
        }

        public override void KnockBack(BaseCharacterController other, bool critical)
        {
            // Only pigs are knocked back, along the stored beam direction scaled by
            // FactorSpeedAmount.
            if (!(other is PigCharacterController))
            {
                return;
            }

            (other as PigCharacterController).KnockBack(m_speed.normalized * FactorSpeedAmount, critical, true, false);
        }

        public override float GetPushMagnitude(BaseCharacterController other)
        {
            // The push is FactorSpeedAmount when AllowPush was configured, and 0 otherwise.
            return m_allowPush ? FactorSpeedAmount : 0;
        }
        
        /// <summary>
        /// Both range properties return the values set in Init, including any global overrides.
        /// </summary>
        public override float ShootingMaxRange
        {
            get { return m_shootingMaxRange; }
        }

        public override float ShootingMinRange
        {
            get { return m_shootingMinRange; }
        }

        public override bool CheckIfCriticalAttack(Vector3 hitVector, BaseCharacterController other)
        {
            // The given hitVector is not used. The base check receives the target's position moved
            // one unit back along the sweep volume's forward direction.
            Vector3 targetVector = other.transform.position - m_AttackMarkerSweepTestVolume.transform.forward;
            return base.CheckIfCriticalAttack(targetVector, other);
        }
        
        #endregion

        public override Dictionary<string, object> GetVFXParameters()
        {
            var parameters = base.GetVFXParameters();
            
            // attach the distance the beam shall reach...
            if (m_lastParameters != null && m_lastParameters.ContainsKey("endpoint") && m_lastParameters["endpoint"] is Vector3)
            {
                // The length is measured on the ground plane from the special anchor to the
                // endpoint. Example: anchor (2, 3, 0) and endpoint (2, 0, 10) give a length of 10.
                Vector3 origin = UnityHelper.WithY(CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorSpecial).position, 0);
                Vector3 endPos = UnityHelper.WithY((Vector3) m_lastParameters["endpoint"], 0);
                parameters.Add("length", (endPos - origin).magnitude);
            }

            return parameters;
        }
    }
}
