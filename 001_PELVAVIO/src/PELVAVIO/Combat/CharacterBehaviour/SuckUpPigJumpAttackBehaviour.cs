/*
 * Adds a suction phase before the inherited pig jump attack. Init reads suction settings from the
 * skill's balancing parameters. Execute plays the suction animation and collects tagged objects in
 * a cone ahead of the character. Each object is wrapped in a projectile that a tween flies to an
 * anchor on the character, and once every tween has ended Execute picks a target and runs the base
 * jump. m_suckedObjects and m_suctionTweens are filled by CreateSuctionProjectile and emptied by
 * the per-object SuctionMotion coroutines, and the sucked count feeds the amplification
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
    public class SuckUpPigJumpAttackBehaviour : PigJumpAttackBehaviour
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
        /// Reset at the start of each Execute and read by AddAdditionalParameters, so it reflects
        /// only the latest suction.
        /// </summary>
        protected int m_suckedObjectCount;
        protected string m_suctionAnim;

        /// <summary>
        /// Holds every projectile whose tween is still running; Execute waits until it is empty.
        /// </summary>
        protected List<GameObject> m_suckedObjects = new List<GameObject>();
        protected Dictionary<GameObject, CHMotionTween> m_suctionTweens = new Dictionary<GameObject, CHMotionTween>();

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            // Missing string parameters fall back to empty; an empty tag makes Execute skip the
            // suction phase.
            if (!skillBalancing.Parameters.TryGetValue("SuctionTag", out m_suctionTag))
            {
                m_suctionTag = string.Empty;
            }

            if (!skillBalancing.Parameters.TryGetValue("SuctionVFX", out m_suctionVFX))
            {
                m_suctionVFX = string.Empty;
            }

            if (!skillBalancing.Parameters.TryGetValue("SuctionAnimation", out m_suctionAnim))
            {
                m_suctionAnim = string.Empty;
            }

            string s = string.Empty;
            // Numbers are parsed with float.TryParse under the current culture, and a missing or
            // unparsable value becomes 0.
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
                // Without a projectile name the prefab stays null, and Execute skips suction and
                // goes straight to targeting.
                DIContainer.Logger.Error(GetType(), "No projectile prefab has been specified, unable to load the prefab!");
            }

            if (!TryGetEnumFromParameters("SuctionAnchor", out m_suctionAnchor, skillBalancing.Parameters))
            {
                m_suctionAnchor = AssetControllerAnchor.AnchorProjectile;
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            m_suckedObjectCount = 0;

            // If the base preparation fails, nothing starts and the coroutine ends.
            if (!ExecutePreparation(speed, lastAttackInTurn, parameters))
            {
                yield break;
            }

            CharacterController.GetAssetController().SetTrigger(m_suctionAnim);

            if (m_startDelay > 0f)
            {
                yield return new WaitForSeconds(m_startDelay);
            }

            if (!string.IsNullOrEmpty(m_suctionTag) && m_suctionProjectilePrefab != null)
            {
                // The search is always centred on the projectile anchor, while the tween's
                // destination is the configurable m_suctionAnchor. E.g. three tagged objects in
                // range give m_suckedObjectCount 3 and three projectiles.
                List<GameObject> suckedObjects = GetAllGameObjectsWithTagWithinCone(CharacterController.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorProjectile).position, m_suctionRadius, CharacterController.transform.forward, m_suctionAngle, new List<string>() { m_suctionTag });

                m_suckedObjectCount = suckedObjects.Count;

                if (m_suckedObjectCount > 0)
                {

                    // All projectiles are created and registered before the wait below, so the
                    // wait cannot end between spawns.
                    for (int i = 0; i < suckedObjects.Count; i++)
                    {
                        GameObject gOb = CreateSuctionProjectile(suckedObjects[i]);

                        // Each motion runs as its own coroutine on the character controller, so
                        // all tweens play at the same time.
                        CharacterController.StartCoroutine(SuctionMotion(gOb, suckedObjects[i]));
                    }

                    TriggerVisualEffect(VFXTrigger.MovementStarted, suckedObjects, new Dictionary<GameObject, Vector3>());

                    // Ends once every SuctionMotion has removed its projectile; it keeps waiting
                    // for as long as any tween reports IsPlaying.
                    yield return new WaitUntil(() => { return m_suckedObjects.Count <= 0; });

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

            // Cleared before the jump so that no entries carry over into the next Execute.
            m_suckedObjects.Clear();
            m_suctionTweens.Clear();

            // Targeting comes after suction, so an attack with no target still sucks objects in
            // and then finishes.
            GetTarget();
            if (m_target == null)
            {
                Finish();
                yield break;
            }

            TriggerVisualEffect(VFXTrigger.Start);

            yield return base.CharacterController.StartCoroutine(StartJump());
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
            // The wrapper takes the target's world position and scale, and the target is then set
            // to unit local scale beneath it.
            GameObject gOb = GameObject.Instantiate(m_suctionProjectilePrefab);
            gOb.transform.position = target.transform.position;
            gOb.transform.localScale = target.transform.localScale;

            m_suckedObjects.Add(gOb);
            CHMotionTween tween = gOb.GetComponent<CHMotionTween>();
            // Prefabs without their own tween get a linear one lasting 0.25 seconds.
            if (tween == null)
            {
                tween = gOb.AddComponent<CHMotionTween>();
                tween.m_AnimationCurve = AnimationCurve.Linear(0, 0, 1, 1);
                tween.m_DurationInSeconds = 0.25f;
            }
            // Must be registered before SuctionMotion starts, because it fetches the tween with
            // the indexer, which throws on a missing key.
            m_suctionTweens.Add(gOb, tween);


            // Takes the target out of gameplay before it is reparented.
            DeactivateFunctionality(target);

            Transform t = gOb.transform.FindChild("Root");
            // The target rides inside the projectile, under its Root child when one exists.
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


            CHMotionTween tween = m_suctionTweens[projectile];
            tween.m_StartTransform = null;
            tween.m_EndTransform = CharacterController.GetAssetController().GetAnchor(m_suctionAnchor);
            tween.Play();

            // WaitWhile checks once per frame, so removal happens on the first frame after the
            // tween stops.
            yield return new WaitWhile(() => { return tween.IsPlaying; });

            // The guards keep removal harmless if the collections have already been cleared.
            if (m_suckedObjects.Contains(projectile))
            {
                m_suckedObjects.Remove(projectile);
            }
            if (m_suctionTweens.ContainsKey(projectile))
            {
                m_suctionTweens.Remove(projectile);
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
                // target with it as a child; with one, the Remove trigger hands its end to the
                // animation.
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
