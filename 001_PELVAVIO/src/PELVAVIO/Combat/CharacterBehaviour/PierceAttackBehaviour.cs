/*
 * Predicts and drives a shot that passes through characters and, unless the skill has an
 * "IgnoreProps" parameter, is stopped by props. GetCollisionPoints builds the aiming preview: it
 * first uses the character's own collision check along the aim. A hit character that would take no
 * damage, or an interactable prop, ends the preview there with a bounce. Otherwise a stepped
 * capsule cast looks for the first arena border or prop. During the real move, UpdateCollision
 * disables each character (or ignored prop) collider the shot passes through. SetColliderActive
 * re-enables the remembered one when a new collider is reached and again in CleanUpAttackState.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PierceAttackBehaviour : BaseAttackBehaviour
    {
        /// <summary>
        /// Last collider hit
        /// Used to detect collider changes
        /// </summary>
        private Collider m_lastCollider;

        /// <summary>
        /// Pig character whose turn counter the preview last showed, so ShowTurnCounter is not
        /// called again while the aim stays on it; set to null whenever the aim hits no character
        /// or nothing at all.
        /// </summary>
        private BaseCharacterController m_lastHitCharacter;

        /// <summary>
        /// True when the skill parameters merely contain the "IgnoreProps" key, whatever its value;
        /// props are then pierced like characters instead of stopping or bouncing the shot.
        /// </summary>
        protected bool m_ignoreProps = false;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Both range fields are out arguments, so the provider call always writes them and
            // replaces whatever base.Init left there.
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeBasic", out m_shootingMaxRange);
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeBasic", out m_shootingMinRange);

            m_ignoreProps = skillBalancing.Parameters.ContainsKey("IgnoreProps");

            return this;
        }

        /// <summary>
        /// Appends HUD elements for the aim preview to list and returns in hitInfo the collision
        /// that ends the shot; a null list is replaced by a new one that reaches the caller through
        /// ref. When nothing in range stops the shot, hitInfo is a default RaycastHit.
        /// </summary>
        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
        {
            if (list == null)
                list = new List<ShootingHUDCollisionInformationElement>();

            Vector3 inputSpeed = GetSpeedVector(range, CharacterController);
            // Bit mask for the capsule cast, e.g. if the layers were 8 and 9 the mask is 256 + 512
            // = 768; adding bits acts as OR only because the two layers differ.
            int layer = 1 << LayerMask.NameToLayer("ArenaBorders");
            layer += 1 << LayerMask.NameToLayer("Interactables");

            RaycastHit rch = new RaycastHit();
            // The character's own collision check decides what is hit first; components are looked
            // up on the hit transform and then its parents, so colliders on child objects still
            // resolve to their owner.
            if (CharacterController.CheckCollision(inputSpeed, out rch, range))
            {
                PigCharacterController chara = rch.transform.GetComponent<PigCharacterController>();
                if (!chara)
                    chara = rch.transform.GetComponentInParent<PigCharacterController>();

                if (chara)
                {
                    CollectHealthChange(chara, CharacterController.transform.position);

                    // The counter is shown once per newly aimed character and not if it is already
                    // showing.
                    if (chara != m_lastHitCharacter && !chara.IsTurnCounterShowing())
                    {
                        chara.ShowTurnCounter(true);
                        m_lastHitCharacter = chara;
                    }
                }
                else
                {
                    m_lastHitCharacter = null;
                }

                ArenaProp ap = rch.transform.GetComponent<ArenaProp>();
                if (ap == null)
                    ap = rch.transform.GetComponentInParent<ArenaProp>();

                // Estimated damage uses the same chain as the attack: dealt damage at the hit
                // point, the critical check and the incoming direction; it is 0 when no pig
                // character was hit, which is why the condition below also tests chara.
                float dmg = chara == null ? 0 : chara.GetEstimatedReceivedDamage(CharacterController.AttackBehaviour.GetEstimatedDealtDamage(CharacterController.CurrentDamage, rch.point, chara), CharacterController, CharacterController.AttackBehaviour.CheckIfCriticalAttack(rch.point, chara), chara.GetIncomingAttackDirection(rch.point));

                // The preview stops here when the character would receive no damage (for example a
                // heal) or an interactable-layer prop is hit while props count; any other hit
                // falls through to the pierce cast, whose mask holds no character layer.
                if ((chara != null && dmg <= 0) ||
                    (!m_ignoreProps && ap != null && ap.gameObject.layer == LayerMask.NameToLayer("Interactables")))
                {   //heal only so bounce, damage is first so this one would be pierced
                    var colPoint = ShootingHUDCollisionInformationElement.CreateCollisionMarkerSelf(rch.point);
                    AdjustHitPositionsToColliders(ref colPoint, rch, CharacterController);
                    list.Add(colPoint);

                    // Lines are flattened to y = 0; the bounce is the 8-unit aim vector reflected
                    // about the hit normal, e.g. aim (1,0,0) against normal (-1,0,0) gives
                    // (-8,0,0), a line running 8 units back.
                    Vector3 baseLine = CharacterController.transform.position + rch.distance * inputSpeed.normalized;
                    baseLine.y = 0;

                    list.Add(ShootingHUDCollisionInformationElement.CreateLine(CharacterController.transform.position, baseLine, ShootingHUDInformationEnum.BaseLineWithCollision));

                    Vector3 reflected = baseLine + Vector3.Reflect(inputSpeed.normalized * 8f, rch.normal);
                    reflected.y = 0;

                    list.Add(ShootingHUDCollisionInformationElement.CreateLine(baseLine, reflected, ShootingHUDInformationEnum.BounceLine));
                    hitInfo = rch;
                    return;
                }
            }
            else
            {
                m_lastHitCharacter = null;
            }

            // Second phase: looks past characters for the first border or prop, stepping the cast
            // length by 0.25.
            if (CheckPierceCollision(inputSpeed, out hitInfo, range, layer, 0.25f))
            {
                var colPoint = ShootingHUDCollisionInformationElement.CreateCollisionMarkerSelf(hitInfo.point);
                AdjustHitPositionsToColliders(ref colPoint, hitInfo, CharacterController);
                list.Add(colPoint);

                Vector3 baseLine = CharacterController.transform.position + hitInfo.distance * inputSpeed.normalized;
                baseLine.y = 0;

                list.Add(ShootingHUDCollisionInformationElement.CreateLine(CharacterController.transform.position, baseLine, ShootingHUDInformationEnum.BaseLineWithCollision));

                Vector3 reflected = baseLine + Vector3.Reflect(inputSpeed.normalized * 8f, hitInfo.normal);
                reflected.y = 0;

                list.Add(ShootingHUDCollisionInformationElement.CreateLine(baseLine, reflected, ShootingHUDInformationEnum.BounceLine));
            }
            else
            {
                // Nothing stopped the shot within range: one full-length line and no collision
                // marker.
                Vector3 baseLine = CharacterController.transform.position + range * inputSpeed.normalized;

                list.Add(ShootingHUDCollisionInformationElement.CreateLine(CharacterController.transform.position, baseLine, ShootingHUDInformationEnum.BaseLineWithCollision));
            }
        }

        /// <summary>
        /// Checks if any arena prop is within the range and returns information
        /// </summary>
        /// <param name="speed"></param>
        /// <param name="hitInfo"></param>
        /// <param name="distance"></param>
        /// <param name="layer">Should cast on arena borders and arena props only</param>
        /// <param name="stepSize"></param>
        /// <returns></returns>
        private bool CheckPierceCollision(Vector3 speed, out RaycastHit hitInfo, float distance, int layer, float stepSize)
        {
            bool found = false;
            float checkDist = 0;
            hitInfo = new RaycastHit();
            //Cast multi cast capsule
            CapsuleCollider capCol = CharacterController.GetCapsuleCollider();

            // The cast length grows by stepSize each pass, e.g. distance 1.0 gives casts of 0.25,
            // 0.5, 0.75 and 1.0, distance 0.6 gives 0.25, 0.5 and 0.6; a distance of 0 or less is
            // clamped on the first pass and ends after one cast. The continue below jumps to the
            // while test, so an empty pass still advances.
            do
            {   //first shot of the while will be with the stepsize and the last shot with the remaining distance
                checkDist += stepSize;

                if (checkDist > distance)
                    checkDist = distance;

                // Capsule end points sit above and below the collider centre along world Y by
                // height minus radius; the radius gets 0.001 added and is scaled by the
                // character's x scale.
                Vector3 point0 = capCol.transform.position + capCol.center - new Vector3(0, capCol.height - capCol.radius, 0);
                Vector3 point1 = capCol.transform.position + capCol.center + new Vector3(0, capCol.height - capCol.radius, 0);

                RaycastHit[] hits = Physics.CapsuleCastAll(point0, point1, (capCol.radius + 0.001f) * CharacterController.transform.localScale.x, speed.normalized, checkDist, layer, QueryTriggerInteraction.Ignore);

                if (hits == null || hits.Length <= 0)
                    continue;

                foreach (var hit in hits)
                {   //any collision returned by the check is geometry or an prop, any props or elements that are on the same layer as the character are ignored or are special treated (bushes)
                    // Accepted hits are anything on ArenaBorders or, when props count, a transform
                    // carrying ArenaProp or ArenaPropForwardCollision itself (not a parent); the
                    // first accepted hit in the array's order is kept.
                    if (hit.transform.gameObject.layer == LayerMask.NameToLayer("ArenaBorders") ||
                            (!m_ignoreProps && (hit.transform.GetComponent<ArenaProp>() != null || hit.transform.GetComponent<ArenaPropForwardCollision>() != null)))
                    {
                        hitInfo = hit;
                        found = true;
                        break;
                    }
                }

                if (found)
                    break;

            }
            while (checkDist < distance);

            return found;
        }

        /// <summary>
        /// Moves each object currently on the from layer to the to layer and returns only those
        /// moved, the list a reverse call would need to restore them; objects on other layers are
        /// left as they are.
        /// </summary>
        private List<GameObject> ChangeLayer(string from, string to, List<GameObject> list)
        {
            List<GameObject> changedObjects = new List<GameObject>();

            int fromLayer = LayerMask.NameToLayer(from);
            int toLayer = LayerMask.NameToLayer(to);

            using (var enu = list.GetEnumerator())
            {
                while (enu.MoveNext())
                {
                    if (enu.Current.layer == fromLayer)
                    {
                        enu.Current.layer = toLayer;
                        changedObjects.Add(enu.Current);
                    }
                }
            }

            return changedObjects;
        }

        /// <summary>
        /// Handles one collision of the moving shot: a change of collider re-enables the previous
        /// one, the base class resolves the collision, and if the direction is unchanged the shot
        /// is treated as passing through and advanced by the hit distance.
        /// </summary>
        public override void UpdateCollision(RaycastHitInfo hitInfo)
        {
            //depending on what is hit any normal rigidbody will be asked if it is non kinematic and than the speed of the projectile will be set to the rigidbody attached to it
            BaseCharacterController chara = hitInfo.collider.transform.GetComponent<BaseCharacterController>();

            // Only the collider's own transform and its direct parent are searched for a
            // character.
            if (chara == null && hitInfo.collider.transform.parent != null)
                chara = hitInfo.collider.transform.parent.GetComponent<BaseCharacterController>();

            ArenaProp ap = hitInfo.collider.transform.GetComponent<ArenaProp>();
            ArenaPropForwardCollision apfc = hitInfo.collider.transform.GetComponent<ArenaPropForwardCollision>();

            // SetColliderActive must run before the reassignment, because it works on the previous
            // collider; repeated hits on the same collider do not re-enable it.
            if (m_lastCollider != hitInfo.collider)
            {
                SetColliderActive();

                m_lastCollider = hitInfo.collider;
            }

            // Unity's Vector3 == compares approximately, so tiny float differences still count as
            // an unchanged direction.
            Vector3 preSpeed = CharacterController.CurrentSpeed.normalized;

            base.UpdateCollision(hitInfo);

            if (CharacterController.CurrentSpeed.normalized == preSpeed)
            {
                CharacterController.transform.position += CharacterController.MoveSpeed.normalized * hitInfo.distance; //move towards the hit point by the information given
            }

            //sets the collider of the ground collision layer to inactive as we passed through it
            if (chara != null || (m_ignoreProps && (ap != null || apfc != null)))
                m_lastCollider.enabled = false;
        }

        /// <summary>
        /// Re-enables the remembered collider if it belongs to a character (itself, its children,
        /// or its parent's children) or, with IgnoreProps, to a prop; m_lastCollider is not
        /// cleared, so a later call may act on it again.
        /// </summary>
        private void SetColliderActive()
        {
            // Unity's overloaded null checks also skip a collider or object destroyed in the
            // meantime.
            if (m_lastCollider != null && m_lastCollider.gameObject != null)
            {
                if (m_lastCollider.gameObject.GetComponentInChildren<BaseCharacterController>() != null ||
                    (m_lastCollider.transform.parent != null && m_lastCollider.transform.parent.gameObject.GetComponentInChildren<BaseCharacterController>() != null) ||
                    (m_ignoreProps && (m_lastCollider.transform.GetComponent<ArenaProp>() != null || m_lastCollider.transform.GetComponent<ArenaPropForwardCollision>() != null))
                    )
                {   //Set active is the characters or about to die prop, removed obstacle, all colliders again, they can be on other layers so they should not stick outside the game arena bounty
                    m_lastCollider.enabled = true;

                    //turn the object into a non kinematic physics object if existent
                    Rigidbody phys = m_lastCollider.GetComponentInChildren<Rigidbody>();

                    // A body that uses gravity becomes non-kinematic and falls; one without
                    // gravity stays kinematic.
                    if (phys != null)
                        phys.isKinematic = !phys.useGravity;
                }
            }
        }

        /// <summary>
        /// Restores the last pierced collider before the base cleanup, so it is not left disabled
        /// after the attack ends.
        /// </summary>
        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            SetColliderActive();
            base.CleanUpAttackState(moved, callBase);
        }
    }
}
