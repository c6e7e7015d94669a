/*
 * Adds a suction phase before the inherited pig throw attack, tracking the suction projectiles in
 * the base class's m_throwObjects and m_throwTweens. Init reads suction settings and shifts the
 * base animation names so that the start animation plays during suction and the end animation
 * opens the throw. Execute collects tagged objects in a cone, flies each one, wrapped in a
 * projectile, to an anchor on the character, and waits until all have arrived. It then turns
 * toward a target and runs the base throw. The number of sucked objects feeds the amplification
 * parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SuckUpPigThrowAttackBehaviour : PigThrowAttackBehaviour
    {
        protected string m_suctionTag;
        protected float m_suctionRadius;
        protected GameObject m_suctionProjectilePrefab;
        protected AssetControllerAnchor m_suctionAnchor;
        protected float m_suctionDelay;
        protected float m_suctionAngle;
        protected string m_suctionVFX;
        protected float m_startDelay;

        /// <summary>
        /// Reset in each Execute and read by AddAdditionalParameters.
        /// </summary>
        protected int m_suckedObjectCount;


        /// <summary>
        /// After Init this holds the base start animation name.
        /// </summary>
        protected string m_animSuction;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Missing tag or VFX names fall back to empty; an empty tag makes Execute skip
            // suction.
            if (!skillBalancing.Parameters.TryGetValue("SuctionTag", out m_suctionTag))
            {
                m_suctionTag = string.Empty;
            }

            if (!skillBalancing.Parameters.TryGetValue("SuctionVFX", out m_suctionVFX))
            {
                m_suctionVFX = string.Empty;
            }

            string s = string.Empty;
            // Numbers are parsed under the current culture, and a missing or unparsable value
            // becomes 0.
            if (!skillBalancing.Parameters.TryGetValue("StartDelay", out s) || !float.TryParse(s, out m_startDelay))
            {
                m_startDelay = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("Radius", out s) || !float.TryParse(s, out m_suctionRadius))
            {
                m_suctionRadius = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("SuctionDelay", out s) || !float.TryParse(s, out m_suctionDelay))
            {
                m_suctionDelay = 0f;
            }

            if (!skillBalancing.Parameters.TryGetValue("SuctionAngle", out s) || !float.TryParse(s, out m_suctionAngle))
            {
                // A missing or unparsable angle defaults to 360 rather than 0.
                m_suctionAngle = 360;
            }

            if (skillBalancing.Parameters.TryGetValue("SuctionProjectile", out s) && !string.IsNullOrEmpty(s))
            {
                m_suctionProjectilePrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(s) as GameObject;
            }
            else
            {
                // The prefab stays null, so Execute skips suction and goes straight to targeting.
                DIContainer.Logger.Error(GetType(), "No projectile prefab has been specified, unable to load the prefab!");
            }

            if (!TryGetEnumFromParameters("SuctionAnchor", out m_suctionAnchor, skillBalancing.Parameters))
            {
                m_suctionAnchor = AssetControllerAnchor.AnchorProjectile;
            }

            // The order matters: the start name is saved before being replaced by the end name.
            // The end name is then cleared and m_triggerAnimEnd is set to false.
            m_animSuction = m_animStart;
            m_animStart = m_animEnd;
            m_animEnd = string.Empty;
            m_triggerAnimEnd = false;
            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            m_suckedObjectCount = 0;
            
            StartExecution(speed, lastAttackInTurn, parameters);

            CharacterController.GetAssetController().SetTrigger(m_animSuction);

            if (m_startDelay > 0f)
            {
                yield return new WaitForSeconds(m_startDelay);
            }

            if (!string.IsNullOrEmpty(m_suctionTag) && m_suctionProjectilePrefab != null)
            {
                // The cone is centred on the projectile anchor and faces the character's forward;
                // e.g. two tagged objects found give m_suckedObjectCount 2 and two projectiles.
                List<GameObject> suckedObjects = GetAllGameObjectsWithTagWithinCone(CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorProjectile).position, m_suctionRadius, CharacterController.transform.forward, m_suctionAngle, new List<string>() { m_suctionTag });

                m_suckedObjectCount = suckedObjects.Count;

                if (m_suckedObjectCount > 0)
                {

                    for (int i = 0; i < suckedObjects.Count; i++)
                    {
                        GameObject gOb = CreateSuctionProjectile(suckedObjects[i]);

                        CharacterController.StartCoroutine(SuctionMotion(gOb, suckedObjects[i]));
                    }

                    TriggerVisualEffect(VFXTrigger.MovementStarted, suckedObjects, new Dictionary<GameObject, Vector3>());

                    // Waits on m_throwObjects, where CreateSuctionProjectile registers each
                    // projectile, until every SuctionMotion has removed its entry.
                    yield return new WaitUntil(() => { return m_throwObjects.Count <= 0; });

                    TriggerVisualEffect(VFXTrigger.MovementFinished, suckedObjects, new Dictionary<GameObject, Vector3>());

                    if (m_suctionDelay > 0f)
                    {
                        yield return new WaitForSeconds(m_suctionDelay);
                    }
                }
            }

            TriggerVisualEffect(VFXTrigger.Finish);
            // Restores the skill's own effect after PrepareExecution swapped in the suction
            // effect.
            CharacterController.VFXTriggerGroup.SetEffect(Guid, SkillBalancing.VisualEffectAssetId);

            // Empties the shared base collections before the throw phase uses them.
            m_throwObjects.Clear();
            m_throwTweens.Clear();

            GetTarget();
            if (m_target == null)
            {
                // With no target the attack ends here after suction, passing false to Finish.
                Finish(false);
                yield break;
            }

            // Turns the character toward the target over 0.2 seconds before throwing, using the
            // full 3D direction, so height differences tilt the facing.
            yield return base.CharacterController.StartCoroutine(base.CharacterController.RotateToDirection(Quaternion.LookRotation((m_target.position - base.CharacterController.transform.position).normalized), 0.2f));

            TriggerVisualEffect(VFXTrigger.Start);

            yield return base.CharacterController.StartCoroutine(StartThrow());
        }

        protected override void PrepareExecution()
        {
            base.PrepareExecution();

            CharacterController.VFXTriggerGroup.SetEffect(Guid, m_suctionVFX);
        }

        protected override void AddAdditionalParameters(ref Dictionary<string, object> parameters)
        {
            base.AddAdditionalParameters(ref parameters);

            AddAmplificationParameters(ref parameters, m_suckedObjectCount);
        }

        protected GameObject CreateSuctionProjectile(GameObject target)
        {
            GameObject gOb = GameObject.Instantiate(m_suctionProjectilePrefab);
            gOb.transform.position = target.transform.position;
            gOb.transform.localScale = target.transform.localScale;

            // Registering in the base throw list ties this projectile to the wait in Execute.
            m_throwObjects.Add(gOb);
            CHMotionTween tween = gOb.GetComponent<CHMotionTween>();
            if (tween == null)
            {
                tween = gOb.AddComponent<CHMotionTween>();
                tween.m_AnimationCurve = AnimationCurve.Linear(0, 0, 1, 1);
                // Prefabs without their own tween get a linear one lasting 0.25 seconds.
                tween.m_DurationInSeconds = 0.25f;
            }
            m_throwTweens.Add(gOb, tween);


            // Takes the target out of gameplay before it is reparented.
            DeactivateFunctionality(target);

            Transform t = gOb.transform.FindChild("Root");
            // The target rides inside the projectile, under its Root child when one exists, at
            // zero local offset and unit local scale.
            target.transform.SetParent(t != null ? t : gOb.transform);
            target.transform.localPosition = Vector3.zero;
            target.transform.localScale = Vector3.one;

            return gOb;
        }

        protected void DeactivateFunctionality(GameObject target)
        {
            // Checks for pig, then prop, then rubble; only the first match is handled, and an
            // object with none of these components stays registered.
            PigCharacterController cc = target.GetComponent<PigCharacterController>();
            if (cc != null)
            {
                cc.GetCapsuleCollider().enabled = false;
                m_coreGame.RemovePig(cc);
                return;
            }
            ArenaProp ap = target.GetComponent<ArenaProp>();
            if (ap != null)
            {
                ap.Deactivate();
                ap.SkipDestructionCleanUp = true;
                m_coreGame.RemoveProp(ap);
                return;
            }
            RubblePiece rp = target.GetComponent<RubblePiece>();
            if (rp != null)
            {
                m_coreGame.RemoveRubble(rp);
                return;
            }
        }

        protected IEnumerator SuctionMotion(GameObject projectile, GameObject entity)
        {
            CharacterController.TriggerInfluenceTargetVFX(this, projectile);
            Animator anim = projectile.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("Spawn");
                anim.SetTrigger("Start");
            }

            // The indexer throws on a missing key, so CreateSuctionProjectile must register the
            // tween before this coroutine starts.
            CHMotionTween tween = m_throwTweens[projectile];
            tween.m_StartTransform = null;
            tween.m_EndTransform = CharacterController.GetAssetController().GetAnchor(m_suctionAnchor);
            tween.Play();

            yield return new WaitWhile(() => { return tween.IsPlaying; });

            // The guards keep removal harmless if Execute has already cleared the collections.
            if (m_throwObjects.Contains(projectile))
            {
                m_throwObjects.Remove(projectile);
            }
            if (m_throwTweens.ContainsKey(projectile))
            {
                m_throwTweens.Remove(projectile);
            }

            CharacterController.RemoveInfluenceVFXForTarget(this, projectile);

            FinishSuction(projectile, entity);
        }

        protected void FinishSuction(GameObject projectile, GameObject entity)
        {
            TriggerVisualEffect(VFXTrigger.Special, new List<GameObject>() { projectile }, new Dictionary<GameObject, Vector3>());
            Animator anim = projectile.GetComponent<Animator>();
            if (anim != null)
            {
                anim.SetTrigger("Remove");
            }
            else
            {
                // Without an Animator the projectile is destroyed at once, taking the reparented
                // target with it as a child.
                GameObject.Destroy(projectile);
            }
        }

        public override Dictionary<string, object> GetVFXParameters()
        {
            var dict = base.GetVFXParameters();
            // Dictionary.Add throws if the base parameters already contain "targetpoint".
            dict.Add("targetpoint", CharacterController.GetAssetController().GetAnchor(m_suctionAnchor));
            return dict;
        }
    }

}
