/*
 * Splits a flocker's attack into a fan of birds at its first collision. The aiming preview draws
 * that fan, UpdateCollision spawns the mirror copies and CleanUpAttackState removes them. On the
 * first collision, CreateMirrorImages scales the damage of the original and of each copy by 1 /
 * SplitAmount and creates copies with their own MirrorAttackBehaviour, each heading off at fixed
 * angle steps around the original direction. m_mirrorList holds the copies from creation until
 * cleanup, and GetActiveCharacters reports them together with the original. m_birdMirrored allows
 * only one split per attack, and each copy starts with it set so copies never split.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class MirrorAttackBehaviour : BaseAttackBehaviour
    {
        /// <summary>
        /// Number of birds in the fan, the original included. Defaults to 3 when missing or
        /// unparsable.
        /// </summary>
        protected int m_splitAmount;
        /// <summary>
        /// Degrees between neighbouring birds in the fan. Defaults to 60 when missing or
        /// unparsable.
        /// </summary>
        protected float m_splitAngle;

        /// <summary>
        /// True once this behaviour has split in the current attack, or from the start on a copy.
        /// CleanUpAttackState resets it.
        /// </summary>
        private bool m_birdMirrored;
        /// <summary>
        /// Copies created by this behaviour. An entry can turn null when its copy is destroyed
        /// elsewhere.
        /// </summary>
        protected List<FlockerCharacterController> m_mirrorList = new List<FlockerCharacterController>();

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            string strTemp;
            if (!skillBalancing.Parameters.TryGetValue("SplitAmount", out strTemp) || !int.TryParse(strTemp, out m_splitAmount))
            {
                m_splitAmount = 3;
            }

            if (!skillBalancing.Parameters.TryGetValue("SplitAngle", out strTemp) || !float.TryParse(strTemp, out m_splitAngle))
            {
                m_splitAngle = 60f;
            }

            // Returns this instance instead of the result of base.Init.
            return this;
        }

        #region Attack preparation

        public override void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo)
        {
            if (list == null)
            {
                list = new List<ShootingHUDCollisionInformationElement>();
            }

            Vector3 speed = GetSpeedVector(range, CharacterController);
            // The preview collides with anything on the Interactables layer and with the arena
            // borders.
            int layerMask = 1 << LayerMask.NameToLayer("Interactables");
            layerMask |= 1 << LayerMask.NameToLayer("ArenaBorders");
            if (CharacterController.CheckCollision(speed, out hitInfo, range, layerMask, 0.25f))
            {
                var coll = ShootingHUDCollisionInformationElement.CreateCollisionMarkerSelf(hitInfo.point);
                AdjustHitPositionsToColliders(ref coll, hitInfo, CharacterController);
                list.Add(coll);

                // add target marker to player (adjust position for reliable feedback to players...)
                if (hitInfo.transform.gameObject.GetComponent<BaseCharacterController>() != null ||
                    (hitInfo.transform.parent != null && hitInfo.transform.parent.gameObject.GetComponent<BaseCharacterController>()))
                {
                    // The other-character marker uses the hit collider's position and the
                    // controller found on the hit object or, failing that, on its parent.
                    list.Add(ShootingHUDCollisionInformationElement.CreateCollisionMarkerOther(
                        hitInfo.collider.transform.position,
                        hitInfo.transform.GetComponent<BaseCharacterController>() != null
                            ? hitInfo.transform.GetComponent<BaseCharacterController>()
                            : hitInfo.transform.parent.GetComponent<BaseCharacterController>()));
                }

                // The line ends at the hit distance along the aim direction, not at hitInfo.point,
                // and is flattened to y = 0.
                Vector3 collisionPoint = CharacterController.transform.position + hitInfo.distance*speed.normalized;
                collisionPoint.y = 0;
                    // Make sure that we are on the right height level (due to some imprecise floating point calculations collision points between characters and props might be off by some units
                list.Add(ShootingHUDCollisionInformationElement.CreateLine(CharacterController.transform.position, collisionPoint, ShootingHUDInformationEnum.BaseLineWithCollision));

                // Height for debuglines so they will not clip in with arena props
                float height = 8.5f;

                // The fan is centred on the reflected direction with start = -(n / 2 - 0.5) *
                // angle. With n = 3 and 60 degrees the lines sit at -60, 0 and 60; with n = 4 they
                // sit at -90, -30, 30 and 90.
                float start = -(m_splitAmount/2f - 0.5f)*m_splitAngle;

                for (int i = 0; i < m_splitAmount; i++)
                {
                    float angle = start + i*m_splitAngle;
                    // Each bounce line is 8.5 units long and starts at the collision point,
                    // following the reflected aim rotated about the up axis.
                    list.Add(ShootingHUDCollisionInformationElement.CreateLine(collisionPoint,
                        collisionPoint +
                        CalculateDirectionWithDelta(Vector3.Reflect(speed, hitInfo.normal), Vector3.up, angle).normalized*
                        height, ShootingHUDInformationEnum.BounceLine));
                }
            }
            else
            {
                // Without a collision the line follows the character's forward direction, not the
                // aim vector, for the full range.
                Vector3 collisionPoint = CharacterController.transform.position;
                collisionPoint += CharacterController.transform.forward*range;
                list.Add(ShootingHUDCollisionInformationElement.CreateLine(CharacterController.transform.position, collisionPoint, ShootingHUDInformationEnum.BaseLineWithoutCollision));
            }
        }

        #endregion

        public override void UpdateCollision(RaycastHitInfo hitInfo)
        {
            base.UpdateCollision(hitInfo);

            // Only the first collision of an attack splits. Copies start with this flag already
            // set.
            if (m_birdMirrored == false)
            {
                m_birdMirrored = true;
                CreateMirrorImages();

                List<GameObject> involvedBirds = new List<GameObject>();
                var involvedBirdsAnchorPositions = new Dictionary<GameObject, Vector3>();

                // The original goes first in the list handed to the Special effect, then each copy
                // with its centre anchor position.
                involvedBirds.Add(CharacterController.gameObject);
                involvedBirdsAnchorPositions.Add(CharacterController.gameObject, CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorCenter).position);
                foreach (var bird in m_mirrorList)
                {
                    involvedBirds.Add(bird.gameObject);
                    involvedBirdsAnchorPositions.Add(bird.gameObject, bird.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorCenter).position);
                }

                TriggerVisualEffect(VFXTrigger.Special, involvedBirds, involvedBirdsAnchorPositions);
            }
        }

        protected virtual void CreateMirrorImages()
        {
            // Each bird gets 1 / n of the damage effect; for example, n = 3 gives about 0.333. The
            // original's modifier is applied through its AttackBehaviour.
            var dmgModifier = 1f/m_splitAmount;
            // CharacterController is cast to FlockerCharacterController, so the split expects a
            // flocker.
            var balancing = (CharacterController as FlockerCharacterController).SkillBalancingData;
            CharacterController.AttackBehaviour.AddDamageEffectModifiers(dmgModifier, dmgModifier);

            float start = -(m_splitAmount/2f - 0.5f)*m_splitAngle;
            // The centre slot of the fan is left to the original bird. For n = 3, index 1 at angle
            // 0 is skipped and copies are sent to -60 and 60.
            int middleIndex = Mathf.FloorToInt(m_splitAmount/2f);
            for (int i = 0; i < m_splitAmount; i++)
            {
                if (i == middleIndex)
                {
                    continue;
                }

                CreateSingleMirrorImage(balancing, dmgModifier, start + i*m_splitAngle);
            }

            // If we have an even split count we need to change the direction of the bird that has no attack at all
            if (m_splitAmount % 2 == 0)
            {
                // For n = 4, index 2 at 30 degrees is skipped, copies take -90, -30 and 90, and
                // the original is turned by 30. This runs after the loop, so every copy is rotated
                // from the original's unturned direction.
                CharacterController.MoveSpeed = CalculateDirectionWithDelta(CharacterController.MoveSpeed, Vector3.up, start + middleIndex*m_splitAngle);
            }
        }

        protected virtual void CreateSingleMirrorImage(CombatSkillBalancingData skillBalancing, float damageMod, float angle)
        {
            // create bird
            var go = CreateBird(CharacterController.gameObject);

            // get bird from target and attack behavior
            var bird = go.GetComponent<FlockerCharacterController>();
            // The copy takes the original's combatant data and is registered in m_mirrorList so
            // cleanup can find it.
            bird.SetData((CharacterController as FlockerCharacterController).FlockerCombatant, false);
            m_mirrorList.Add(bird);

            // A fresh behaviour with the same balancing and damage modifier. It is flagged as
            // mirrored so it will not split on its own collision, and its first-VFX flags are
            // cleared.
            bird.AttackBehaviour = new MirrorAttackBehaviour();
            bird.AttackBehaviour.Init(bird, skillBalancing);

            (bird.AttackBehaviour as MirrorAttackBehaviour).m_birdMirrored = true;
            bird.AttackBehaviour.AddDamageEffectModifiers(damageMod, damageMod);
            bird.AttackBehaviour.FirstVFXImpact = false;
            bird.AttackBehaviour.FirstVFXKnockOut = false;
            bird.AttackBehaviour.FirstVFXCollision = false;

            // The copy's direction is the original's current move speed rotated about the up axis
            // by the given angle.
            bird.MoveSpeed = CalculateDirectionWithDelta(CharacterController.MoveSpeed, Vector3.up, angle);

            // add passive skills that would not normally be added
            bird.PassiveCombatBehaviours = CharacterController.PassiveCombatBehaviours;
            // Besides the passive behaviours, the copy takes the original's combo-hit increase and
            // skill originator.
            bird.CopyComboHitIncrease(CharacterController);
			bird.SkillOriginator = CharacterController.SkillOriginator;

            var playData = new VisualEffectPlayData(bird.gameObject, new List<GameObject> { bird.gameObject }, null);
            CharacterController.TriggerVisualEffect(playData, VFXTrigger.MovementStarted, this, string.Empty);
        }

        public GameObject CreateBird(GameObject realObjectToMirror)
        {
            // The copy is built from the attacker's asset base id and takes its parent, position,
            // scale and rotation from the given object.
            var bird = CombatFlockerFactory.CreateFlocker((CharacterController as FlockerCharacterController).BalancingData.AssetBaseId);

            // position and transform the new object
            var go = bird.gameObject;
            go.transform.parent = realObjectToMirror.transform.parent;
            go.transform.position = realObjectToMirror.transform.position;
            go.transform.localScale = realObjectToMirror.transform.localScale;
            go.transform.rotation = realObjectToMirror.transform.rotation;

            return go;
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Every surviving copy plays MovementFinished on itself, then the whole group plays it
            // before the Impact state fires.
            var charactersPlayAffectedEffect = new List<GameObject>();
            charactersPlayAffectedEffect.Add(CharacterController.gameObject);

            foreach (var bird in m_mirrorList)
            {
                if (bird == null)
                {
                    continue;
                }
                var playData = new VisualEffectPlayData(bird.gameObject, new List<GameObject> { bird.gameObject }, null);
                bird.TriggerVisualEffect(playData, VFXTrigger.MovementFinished, bird.AttackBehaviour, string.Empty);
                charactersPlayAffectedEffect.Add(bird.gameObject);
            }

            TriggerVisualEffect(VFXTrigger.MovementFinished, charactersPlayAffectedEffect, new Dictionary<GameObject, Vector3>());

            FireStateReachedEvent(CombatBehaviourState.Impact);
            foreach (var bird in m_mirrorList)
            {
                if (bird == null)
                {
                    // Bird may already be destroyed (happens for example when killing other players...)
                    continue;
                }
                // Copies are destroyed only after the Impact state has fired.
                DestroyMirrorBird(bird);
            }
            // Clearing the list and the flag lets the next attack split again.
            m_mirrorList.Clear();
            m_birdMirrored = false;
            // The base is always called with moved set to false.
            base.CleanUpAttackState(false, callBase);
        }

        private void DestroyMirrorBird(FlockerCharacterController bird)
        {
            // The collider and the controller component are destroyed right away and the asset is
            // hidden, while the GameObject itself is destroyed after one second.
            GameObject.Destroy(bird.GetCapsuleCollider());
            bird.GetAssetController().HideAsset();
            GameObject.Destroy(bird.gameObject, 1f);
            GameObject.Destroy(bird);
        }

        public override List<BaseCharacterController> GetActiveCharacters()
        {
            var result = new List<BaseCharacterController>();
            // The original comes first, then each copy in creation order.
            result.Add(CharacterController);
            foreach (var bird in m_mirrorList)
            {
                result.Add(bird);
            }
            return result;
        }
    }
}
