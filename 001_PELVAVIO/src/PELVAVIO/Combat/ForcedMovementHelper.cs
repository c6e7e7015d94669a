/*
 * Configures and runs a forced movement effect over every pushable participant in a fight.
 * ParseParameters must run first: it reads the settings from a string dictionary and also fetches
 * the CoreGamePlayBase used later. PreparePoint or PrepareLine then sets the target. When
 * ControlMovement receives the start state, it attaches or reuses a ForcedMovementHandler on each
 * pig, arena prop and rubble piece. It also registers a callback so participants that join later
 * get a handler too. The finish state, or a timer when the finish state is CT, unregisters that
 * callback and stops and destroys the handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat
{
    public class ForcedMovementHelper : MonoBehaviour
    {
        private CoreGamePlayBase m_coreGame;
        private float m_pullRadius;
        private float m_pullForce;
        private ForcedMovementType m_movementType;
        private ForcedMovementTarget m_movementTarget;
        private float m_movementDuration;
        private string m_movementTag;
        private string m_animationStart;
        private string m_animationStop;

        /// <summary>
        /// Key of the new-participant callback registered with the core game. It is replaced on
        /// each start so only one registration is kept.
        /// </summary>
        private string m_actionGuid = string.Empty;
        private Transform m_targetPoint;
        private Vector3 m_targetDirection;
        private Action<GameObject, bool> m_influenceAction;
        private Coroutine m_stoppingCoroutine;

        /// <summary>
        /// States that start and finish the effect in ControlMovement; SetTriggers overrides these
        /// defaults.
        /// </summary>
        private CombatBehaviourState m_startState = CombatBehaviourState.Start;
        private CombatBehaviourState m_finishState = CombatBehaviourState.Finish;

        /// <summary>
        /// Pushables that InitializeHandler skips. Changes affect only handlers added afterwards;
        /// handlers already running keep moving.
        /// </summary>
        private List<IPushable> m_ignoreList = new List<IPushable>();

        public float Radius
        {
            get { return m_pullRadius; }
        }

        public void ParseParameters(Dictionary<string, string> parameters)
        {
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

            // MovementRadius wins and Radius is the fallback. Either missing or unparsable value
            // gives 0. Parsing uses the invariant culture.
            if (!parameters.ContainsKey("MovementRadius") || !float.TryParse(parameters["MovementRadius"], NumberStyles.Float, CultureInfo.InvariantCulture, out m_pullRadius))
            {
                if (!parameters.ContainsKey("Radius") || !float.TryParse(parameters["Radius"], NumberStyles.Float, CultureInfo.InvariantCulture, out m_pullRadius))
                {
                    m_pullRadius = 0f;
                }
            }

            // A missing or unparsable value falls back to 0, in which case the handlers pass
            // zero-length forces.
            if (!parameters.ContainsKey("MovementForce") || !float.TryParse(parameters["MovementForce"], NumberStyles.Float, CultureInfo.InvariantCulture, out m_pullForce))
            {
                m_pullForce = 0f;
            }

            var type = string.Empty;
            // The parse ignores case. An unknown name is logged and, like a missing key, falls
            // back to Pull.
            if (parameters.TryGetValue("MovementType", out type))
            {
                try
                {
                    m_movementType = (ForcedMovementType)Enum.Parse(typeof(ForcedMovementType), type, true);
                }
                catch (Exception e)
                {
                    DIContainer.Logger.Error("Unable to parse ForcedMovementType from '" + type + "', using ForcedMovementType.Pull", e);
                    m_movementType = ForcedMovementType.Pull;
                }
            }
            else
            {
                m_movementType = ForcedMovementType.Pull;
            }

            // Read only when the finish state is CT, as the delay in seconds before the effect
            // stops.
            if (!parameters.ContainsKey("MovementDuration") || !float.TryParse(parameters["MovementDuration"], NumberStyles.Float, CultureInfo.InvariantCulture, out m_movementDuration))
            {
                m_movementDuration = 0f;
            }

            if (!parameters.TryGetValue("MovementAnimationStart", out m_animationStart))
            {
                m_animationStart = string.Empty;
            }

            if (!parameters.TryGetValue("MovementAnimationStop", out m_animationStop))
            {
                m_animationStop = string.Empty;
            }

            if (!parameters.TryGetValue("MovementTag", out m_movementTag))
            {
                m_movementTag = string.Empty;
            }
        }

        public void SetTriggers(CombatBehaviourState start, CombatBehaviourState finish)
        {
            m_startState = start;
            m_finishState = finish;
        }

        public void PreparePoint(Transform target)
        {
            // Point targets ignore the direction, so it is cleared.
            m_targetDirection = Vector3.zero;
            m_targetPoint = target;
            m_movementTarget = ForcedMovementTarget.Point;
        }

        public void PrepareLine(Transform target, Vector3 direction)
        {
            m_targetPoint = target;
            // Stored as given; the handler normalizes it.
            m_targetDirection = direction;
            m_movementTarget = ForcedMovementTarget.Line;
        }

        /// <summary>
        /// Duplicates are ignored, so each pushable appears in the list at most once.
        /// </summary>
        public void AddIgnore(IPushable pushable)
        {
            if (m_ignoreList.Contains(pushable))
            {
                return;
            }
            m_ignoreList.Add(pushable);
        }

        public void RemoveIgnore(IPushable pushable)
        {
            if (!m_ignoreList.Contains(pushable))
            {
                return;
            }
            m_ignoreList.Remove(pushable);
        }

        public void SetInfluenceAction(Action<GameObject, bool> action)
        {
            m_influenceAction = action;
        }

        public void ClearIgnoreList()
        {
            m_ignoreList.Clear();
        }

        public void ControlMovement(ICombatBehaviour behaviour, CombatBehaviourState state)
        {
            // Handlers are added for current participants first, and the callback registered below
            // catches any that appear afterwards.
            if (state == m_startState)
            {
                var pigList = m_coreGame.GetPigList();
                var arenaPropList = m_coreGame.GetArenaPropList();
                var rubbleList = m_coreGame.GetRubblePieceList();

                foreach (var pig in pigList)
                {
                    AddHandler(pig);
                }

                foreach (var prop in arenaPropList)
                {
                    AddHandler(prop);
                }

                foreach (var piece in rubbleList)
                {
                    AddHandler(piece);
                }
                // Drops the callback from the previous start before registering a new key, so
                // repeated starts do not stack callbacks.
                m_coreGame.RemoveNewParticipantAction<MonoBehaviour>(m_actionGuid);
                m_actionGuid = Guid.NewGuid().ToString();
                m_coreGame.AddNewParticipantAction<MonoBehaviour>(m_actionGuid, AddHandler);

                // With a CT finish state the effect ends on a timer: any earlier timer is
                // cancelled and a new one runs for m_movementDuration seconds.
                if (m_finishState == CombatBehaviourState.CT)
                {
                    if (m_stoppingCoroutine != null)
                    {
                        m_coreGame.StopCoroutine(m_stoppingCoroutine);
                    }
                    m_stoppingCoroutine = m_coreGame.StartCoroutine(StopMovementDelayed());
                }
            }
            else if (state == m_finishState)
            {
                RemoveAllHandlers();
            }
        }

        public void AddHandler(MonoBehaviour participant)
        {
            // Participants that do not implement IPushable are skipped.
            if (!(participant is IPushable))
            {
                return;
            }

            // When a movement tag is set, only participants carrying that tag are moved.
            // TagHandler makes the match case-insensitive.
            if (!string.IsNullOrEmpty(m_movementTag))
            {
                var tag = participant.GetComponent<TagHandler>();
                if (tag == null || !tag.HasTag(m_movementTag))
                {
                    return;
                }
            }

            // An existing handler is reused, so a second start restarts its movement instead of
            // adding another component.
            var handler = participant.GetComponent<ForcedMovementHandler>();
            if (handler == null)
            {
                handler = participant.gameObject.AddComponent<ForcedMovementHandler>();
            }


            // Ignored pushables keep any handler component they already have, but no new movement
            // is started for them.
            if (!InitializeHandler(handler, participant))
            {
                return;
            }
            handler.StartMovement(m_movementType, m_movementTarget, m_targetPoint, m_targetDirection, m_pullForce, m_pullRadius, m_influenceAction);
        }

        private bool InitializeHandler(ForcedMovementHandler handler, MonoBehaviour target)
        {
            // Looks up the IPushable component rather than casting, so the handler drives the
            // first component on the object that implements it.
            var pushable = target.GetComponent(typeof(IPushable)) as IPushable;
            if (pushable == null || m_ignoreList.Contains(pushable))
            {
                return false;
            }

            Action start = null;
            Action stop = null;
            var pig = target as PigCharacterController;
            // Only HugePig-sized pigs get animation callbacks. All other participants get null
            // callbacks and move without start or stop animations.
            if (pig != null && pig.GetBalancing().SizeType == CharacterSizeType.HugePig)
            {
                start = () =>
                {
                    var pig1 = target as PigCharacterController;
                    if (pig1 != null)
                    {
                        pig1.GetAssetController().SetTrigger(m_animationStart);
                        // While influenced, the hit reaction is suppressed and its bool is
                        // cleared; the stop callback turns the reaction back on.
                        pig1.SkipGetHitAnimation = true;
                        pig1.GetAssetController().m_Animator.SetBool("GetHit", false);
                    }
                };

                stop = () =>
                {
                    var pig2 = target as PigCharacterController;
                    if (pig2 != null) {
                        pig2.GetAssetController().SetTrigger(m_animationStop);
                        pig2.SkipGetHitAnimation = false;
                    }
                };
            }
            handler.Init(pushable, start, stop);
            return true;
        }

        public void RemoveAllHandlers()
        {
            if (m_stoppingCoroutine != null)
            {
                m_coreGame.StopCoroutine(m_stoppingCoroutine);
                m_stoppingCoroutine = null;
            }

            m_coreGame.RemoveNewParticipantAction<MonoBehaviour>(m_actionGuid);
            // Finds every active ForcedMovementHandler in the scene, including ones this helper
            // did not start. Each is stopped first so its influence-off callback runs, then its
            // component is destroyed.
            var handlers = FindObjectsOfType<ForcedMovementHandler>();
            for (var i = handlers.Length - 1; i >= 0; i--)
            {
                handlers[i].StopMovement();
                Destroy(handlers[i]);
            }
        }

        /// <summary>
        /// Started on the core game object, so its lifetime follows that object. After the wait it
        /// takes the finish branch of ControlMovement, which calls RemoveAllHandlers.
        /// </summary>
        private IEnumerator StopMovementDelayed()
        {
            yield return new WaitForSeconds(m_movementDuration);
            ControlMovement(null, m_finishState);
        }
    }
}
