/*
 * Implements the default attack skill for a combat character. Init reads a skill's balancing data,
 * builds and orders its attack effects, picks a critical controller and reads range and
 * amplification settings. During an attack, Execute prepares the effects and fires StartUse.
 * Collision callbacks such as UpdateCollision then route each hit to a pig, flocker, PvP, prop or
 * generic branch, and these call TriggerAttackEffects with a parameter dictionary keyed by target
 * and hitpoint. CleanUpAttackState ends the attack, fires FinishUse and resets the per-attack VFX
 * flags and KO list. Separate helpers estimate damage, build aiming lines for the shooting HUD and
 * show or hide health-change previews frame by frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour {
    /// <summary>
    /// Subclasses override the virtual hit, range and parameter hooks. Init must run before most
    /// other members, because they dereference CharacterController and SkillBalancing.
    /// </summary>
    public class BaseAttackBehaviour : ICombatBehaviour {
        /// <summary>
        /// Raised by FireStateReachedEvent with this behaviour as sender. The trigger-based
        /// overload maps attack triggers onto the Start, Finish and Impact states.
        /// </summary>
        public event Action<ICombatBehaviour, CombatBehaviourState> OnStateReached;
        public static float MinSpeedAmount = 14f;
        /// <summary>
        /// Filled lazily by Guid, so each instance gets one random id on first read and keeps it.
        /// Init registers the skill's visual effect asset with the character's VFX trigger group
        /// under this id.
        /// </summary>
        private string m_guid = string.Empty;
        public string Guid {
            get {
                if (string.IsNullOrEmpty(this.m_guid)) {
                    this.m_guid = System.Guid.NewGuid().ToString();
                }
                return (this.m_guid);
            }
        }

        // Base settings
        private PigCharacterController m_pigHealthBarCharacterController = null;

        // Abilities
        private float m_factorSpeedAmount = 20f;
        /// <summary>
        /// Set by Init. Its Parameters dictionary supplies SpeedFactor, CriticalController,
        /// AttackElement, the Amplification keys and the values read in GetVFXParameters.
        /// </summary>
        public CombatSkillBalancingData SkillBalancing { get; set; }

        /// <summary>
        /// Starts at 20, but Init overwrites it whenever the skill has a Parameters dictionary: it
        /// takes the SpeedFactor value when that parses, otherwise 0.
        /// </summary>
        public float FactorSpeedAmount {
            get {
                return (this.m_factorSpeedAmount);
            }
            set {
                this.m_factorSpeedAmount = value;
            }
        }

        // Character this ability is attached to
        public BaseCharacterController CharacterController { get; set; }

        // Turn counter
        public int MaxTurnCounter { get; protected set; }
        /// <summary>
        /// Counts down once per UpdateTurnCounter call and wraps back to MaxTurnCounter, which Init
        /// copies from the skill's Timer.
        /// </summary>
        public int TurnCounter { get; set; }

        // VFX
        public VisualEffectTriggerGroup VFXTriggerGroup { get; private set; }
        /// <summary>
        /// True means the matching first-time VFX has not played yet in the current attack. Init
        /// and CleanUpAttackState set all three back to true, and UpdateCollision clears the
        /// collision flag after it plays FirstCollision.
        /// </summary>
        protected bool m_firstVFXImpact = false;
        protected bool m_firstVFXKnockOut = false;
        protected bool m_firstVFXCollision = false;

        public bool FirstVFXImpact {
            get {
                return (this.m_firstVFXImpact);
            }
            set {
                this.m_firstVFXImpact = value;
            }
        }
        public bool FirstVFXKnockOut {
            get {
                return (this.m_firstVFXKnockOut);
            }
            set {
                this.m_firstVFXKnockOut = value;
            }
        }
        public bool FirstVFXCollision {
            get {
                return (this.m_firstVFXCollision);
            }
            set {
                this.m_firstVFXCollision = value;
            }
        }

        // Particles and Sounds
        private List<IAttackEffect> m_effectBehaviours = new List<IAttackEffect>();
        public List<IAttackEffect> Effects {
            get {
                return (this.m_effectBehaviours);
            }
            set {
                this.m_effectBehaviours = value;
            }
        }

        // Motion
        protected CoreGamePlayBase m_coreGame;
        protected CurvedMotionTween m_tween;

        /// <summary>
        /// Health previews are tracked per frame. CollectHealthChange adds to the thisFrame lists,
        /// and UpdateHealthChanges hides bars for entries that were in the lastFrame lists but were
        /// not collected again, then rotates the lists.
        /// </summary>
        protected List<PigCharacterController> m_lastFrameHit = new List<PigCharacterController>();
        protected List<PigCharacterController> m_thisFrameHit = new List<PigCharacterController>();
        protected List<ArenaProp> m_lastFrameHitProps = new List<ArenaProp>();
        protected List<ArenaProp> m_thisFrameHitProps = new List<ArenaProp>();

        // Damage versus Front and Back
        public float FrontDamageEffectModifier { get; set; }
        /// <summary>
        /// Together with FrontDamageEffectModifier, this is a multiplier used by
        /// GetEstimatedDealtDamage. ResetDamageEffectModifiers sets both to 1, and the add and
        /// remove methods scale them by multiplying and dividing.
        /// </summary>
        public float BackDamageEffectModifier { get; set; }

        // Attack range
        protected float m_shootingMaxRange = 0f;
        /// <summary>
        /// The stored value is a base factor scaled by the movement's MaxActiveSpeed. For example,
        /// a base of 0.5 at a max speed of 20 gives a range of 10.
        /// </summary>
        public virtual float ShootingMaxRange {
            get {
                return (this.m_shootingMaxRange * this.CharacterController.MovementBehaviour.MaxActiveSpeed);
            }
        }

        protected float m_shootingMinRange = 0f;
        /// <summary>
        /// Scaled the same way as ShootingMaxRange, so it also needs CharacterController and its
        /// MovementBehaviour to be set.
        /// </summary>
        public virtual float ShootingMinRange {
            get {
                return (this.m_shootingMinRange * this.CharacterController.MovementBehaviour.MaxActiveSpeed);
            }
        }

        // Track attack
        protected bool m_attackFinished = true;

        // Effect amplification
        public bool HasDamageEffect { get; private set; }

        /// <summary>
        /// These amplification settings are filled by GetEffectAmplificationParameters during Init,
        /// which replaces the initial values here. AddAmplificationParameters copies them into
        /// effect parameters.
        /// </summary>
        protected float m_effectAmplificationRadius = 1f;
        protected float m_effectAmplificationBase = 1f;
        protected string m_effectAmplificationValues = string.Empty;
        protected List<string> m_effectAmplificationTags = new List<string>();
        protected AttackEffectAmplificationType m_effectAmplificationType;
        protected float m_effectAmplificationMinimum;
        protected float m_effectAmplificationMaximum;
        protected float m_effectAmplificationLimit;

        // Critical Attack
        protected ICriticalController m_criticalController;

        // Attack element
        protected string m_attackElement = string.Empty;

        // Prop Collision
        protected Dictionary<ArenaProp, float> m_lastPropCollisions = new Dictionary<ArenaProp, float>();
        /// <summary>
        /// Minimum time in seconds between two PropCollision passive triggers for the same prop,
        /// enforced by TriggerPropCollisionSkills.
        /// </summary>
        protected float m_minPropCollisionIntervall = 0.1f;

        // Track triggered KO states
        protected List<BaseCharacterController> m_pigKOs = new List<BaseCharacterController>();

        /// <summary>
        /// Order matters here. Effects must exist before HasDamageEffect is computed, and the
        /// modifiers must be reset before a missing damage effect scales them. Without any damage
        /// effect both modifiers become 1 times 0 = 0, so every estimate from
        /// GetEstimatedDealtDamage is 0. The critical controller is only created when Parameters is
        /// not null; otherwise CheckIfCriticalAttack falls back to the target's own check.
        /// </summary>
        public virtual ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing) {
            this.SkillBalancing = skillBalancing;
            this.CharacterController = characterController;
            this.MaxTurnCounter = skillBalancing.Timer;
            this.TurnCounter = this.MaxTurnCounter;
            this.ResetDamageEffectModifiers();
            this.AddSkillEffects(this.SkillBalancing);
            this.HasDamageEffect = false;
            // Scans every effect, including any that were in the list before Init. The is test
            // also counts types that derive from DamageDefaultAttackEffect.
            foreach(IAttackEffect effect in this.Effects) {
                if (!this.HasDamageEffect && effect is DamageDefaultAttackEffect) {
                    this.HasDamageEffect = true;
                }
            }
            if (!this.HasDamageEffect) {
                this.AddDamageEffectModifiers(0f, 0f);
            }
            // Orders effects by their position in the AttackEffectPriority enum, which is the
            // order TriggerAttackEffects calls them in. SortAttackEffectsByEnum shows how type
            // names are matched.
            string[] priority = Enum.GetNames(typeof(AttackEffectPriority));
            this.Effects.Sort((IAttackEffect effect1, IAttackEffect effect2)=>{
                return this.SortAttackEffectsByEnum(priority, effect1.GetType().ToString(), effect2.GetType().ToString());
            });
            // When Parameters is null, the speed factor keeps its default of 20 and
            // m_criticalController stays null.
            if (this.SkillBalancing.Parameters != null) {
                string s = string.Empty;
                if (!this.SkillBalancing.Parameters.TryGetValue("SpeedFactor", out s) || !float.TryParse(s, out this.m_factorSpeedAmount)) {
                    this.m_factorSpeedAmount = 0f;
                }
                if (!this.SkillBalancing.Parameters.TryGetValue("CriticalController", out s)) {
                    s = "Base";
                }
                // The type name is built as "PELVAVIO.Combat.CharacterBehaviour." + value +
                // "CriticalController". With the "Base" default this is BaseCriticalController.
                // The lookup throws if the type is not found and ignores case.
                this.m_criticalController = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + s + "CriticalController", true, true)) as ICriticalController;
                this.m_criticalController.Init();
            }
            // Fetched from the registry on each Init. The passive-skill triggers later read
            // m_CurrentFlockerTeam from it.
            this.m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (this.CharacterController != null) {
                // m_tween stays null when there is no character or no CurvedMotionTween on its
                // GameObject.
                this.m_tween = this.CharacterController.gameObject.GetComponent<CurvedMotionTween>();
            }

            // All first-time VFX flags start armed for the first attack.
            this.m_firstVFXImpact = true;
            this.m_firstVFXCollision = true;
            this.m_firstVFXKnockOut = true;

            // Registers the skill's visual effect asset in the character's VFX trigger group under
            // this behaviour's Guid.
            characterController.VFXTriggerGroup.AddEffect(this.Guid, skillBalancing.VisualEffectAssetId);

            // TryGetFloat sets the field to 0 when a key is missing.
            // ShootingMaxRange and ShootingMinRange are then 0.
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMaxRangeBasic", out this.m_shootingMaxRange);
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShootingMinRangeBasic", out this.m_shootingMinRange);

            // Must come after SkillBalancing is assigned, because it reads its Parameters.
            this.GetEffectAmplificationParameters();

            // A missing AttackElement key gives an empty element, which UpdateHitImpactProp passes
            // to prop.Hit.
            if (!this.SkillBalancing.Parameters.TryGetValue("AttackElement", out this.m_attackElement)) {
                this.m_attackElement = string.Empty;
            }

            return (this);
        }

        /// <summary>
        /// Each value falls back to a default when its key is missing or fails to parse: radius 0,
        /// base 1, values empty, tags empty, minimum 0, maximum positive infinity and limit 0. With
        /// these defaults, AddAmplificationParameters accepts every modifier of 0 or more and
        /// leaves it unchanged by the clamp.
        /// </summary>
        private void GetEffectAmplificationParameters() {
            string value = string.Empty;
            // Enum.Parse is case-sensitive here. On failure the error is logged, and the field
            // keeps whatever value it already held.
            if (this.SkillBalancing.Parameters.TryGetValue("AmplificationType", out value)) {
                try {
                    this.m_effectAmplificationType = (AttackEffectAmplificationType) Enum.Parse(typeof(AttackEffectAmplificationType), value);
                }
                catch (Exception e) {
                    DIContainer.Logger.Error(this.GetType(), "Unable to parse enum of type AttackEffectAmplificationType from " + value + ", using AttackEffectAmplificationType.None!", new object[1] { e });
                }
            }
            else {
                this.m_effectAmplificationType = AttackEffectAmplificationType.None;
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationRadius", out value) || !float.TryParse(value, out this.m_effectAmplificationRadius)) {
                this.m_effectAmplificationRadius = 0f;
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationBase", out value) || !float.TryParse(value, out this.m_effectAmplificationBase)) {
                this.m_effectAmplificationBase = 1f;
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationValues", out this.m_effectAmplificationValues)) {
                this.m_effectAmplificationValues = string.Empty;
            }
            // Tags are separated by colons and lower-cased, so Fire:Ice becomes fire and ice.
            // Split returns at least one element for any string, so an empty value gives a single
            // empty tag.
            if (this.SkillBalancing.Parameters.TryGetValue("AmplificationTags", out value)) {
                string[] tags = value.Split(':');
                if (tags != null && tags.Length > 0) {
                    this.m_effectAmplificationTags = new List<string>(tags);
                    for (int i = 0; i < this.m_effectAmplificationTags.Count; i++) {
                        this.m_effectAmplificationTags[i] = this.m_effectAmplificationTags[i].ToLower();
                    }
                }
            }
            else {
                this.m_effectAmplificationTags = new List<string>();
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationMinimum", out value) || !float.TryParse(value, out this.m_effectAmplificationMinimum)) {
                this.m_effectAmplificationMinimum = 0f;
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationMaximum", out value) || !float.TryParse(value, out this.m_effectAmplificationMaximum)) {
                this.m_effectAmplificationMaximum = float.PositiveInfinity;
            }
            if (!this.SkillBalancing.Parameters.TryGetValue("AmplificationLimit", out value) || !float.TryParse(value, out this.m_effectAmplificationLimit)) {
                this.m_effectAmplificationLimit = 0f;
            }
        }

        /// <summary>
        /// Adds nothing when the modifier is below the limit. Otherwise it writes the amplification
        /// settings and the clamped modifier, replacing any earlier values under those keys. For
        /// example, with limit 1, minimum 0 and maximum 3, a modifier of 0.5 adds nothing and a
        /// modifier of 5 is stored as 3.
        /// </summary>
        protected void AddAmplificationParameters(ref Dictionary<string, object> parameters, float modifier) {
            if (modifier < this.m_effectAmplificationLimit) {
                return;
            }
            parameters["AmplificationType"] = this.m_effectAmplificationType;
            parameters["AmplificationBase"] = this.m_effectAmplificationBase;
            parameters["AmplificationValues"] = this.m_effectAmplificationValues;
            parameters["AmplificationModifier"] = Mathf.Clamp(modifier, this.m_effectAmplificationMinimum, this.m_effectAmplificationMaximum);
        }

        /// <summary>
        /// Hook for subclasses to add entries. It runs on the copied dictionary inside
        /// TriggerAttackEffects for every trigger, and also directly in UpdateHitImpactProp.
        /// </summary>
        protected virtual void AddAdditionalParameters(ref Dictionary<string, object> parameters) {
        }

        /// <summary>
        /// Returns the GameObjects of characters and arena props whose colliders overlap the sphere
        /// and whose TagHandler has at least one of the tags. TagHandler, BaseCharacterController
        /// and ArenaProp are looked up on the collider's own GameObject, not its parents. There is
        /// one entry per matching collider, so an object can appear more than once. The attacker's
        /// own character is left out unless ignoreSelf is false.
        /// </summary>
        protected List<GameObject> GetAllGameObjectsWithTag(Vector3 origin, float radius, List<string> tags, bool ignoreSelf = true) {
            List<GameObject> returnList = new List<GameObject>();
            Collider[] collidersFound = Physics.OverlapSphere(origin, radius);
            foreach (Collider collider in collidersFound) {
                TagHandler handler = collider.gameObject.GetComponent<TagHandler>();
                if (handler == null || !handler.HasAtLeastOneTag(tags)) {
                    continue;
                }
                BaseCharacterController characterController = collider.gameObject.GetComponent<BaseCharacterController>();
                if (characterController != null) {
                    if (characterController != this.CharacterController || !ignoreSelf) {
                        returnList.Add(characterController.gameObject);
                    }
                }
                else {
                    ArenaProp arenaProp = collider.gameObject.GetComponent<ArenaProp>();
                    if (arenaProp != null) {
                        returnList.Add(arenaProp.gameObject);
                    }
                }
            }
            return (returnList);
        }

        /// <summary>
        /// Filters the sphere result to a cone. angle is the full opening in degrees and each
        /// object must lie within half of it from forward, so an angle of 90 keeps objects up to 45
        /// degrees off forward. Directions use full 3D positions, so height differences add to the
        /// angle. The loop runs backwards so that RemoveAt does not skip the next element.
        /// </summary>
        protected List<GameObject> GetAllGameObjectsWithTagWithinCone(Vector3 origin, float radius, Vector3 forward, float angle, List<string> tags, bool ignoreSelf = true) {
            List<GameObject> returnList = this.GetAllGameObjectsWithTag(origin, radius, tags, ignoreSelf);
            for (int i = returnList.Count - 1; i>= 0; i--) {
                Vector3 direction = (returnList[i].transform.position - origin).normalized;
                float offset = Vector3.Angle(forward, direction);
                if (offset > angle / 2) {
                    returnList.RemoveAt(i);
                }
            }
            return (returnList);
        }

        /// <summary>
        /// Creates one effect per reference in skill.Effects through reflection on the Component
        /// name and appends it to the list. Ids continue from the current count: with two effects
        /// already present, three new ones get ids 2, 3 and 4. A reference without balancing data
        /// is logged and skipped without using up an id. A Component with no matching type makes
        /// Type.GetType throw, because throwOnError is true.
        /// </summary>
        public void AddSkillEffects(CombatSkillBalancingData skill) {
            if (skill == null || skill.Effects == null || skill.Effects.Count <= 0) {
                return;
            }
            AttackEffectBalancingData effectBalancing;
            int idCounter = this.Effects.Count;
            foreach(string effectReference in skill.Effects) {
                effectBalancing = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectReference);
                if (effectBalancing == null) {
                    DIContainer.Logger.Error(this.GetType(), string.Format("Unable to get balancing for attack effect {0}", effectReference));
                    continue;
                }
                // Builds the type name "PELVAVIO.Combat.CharacterBehaviour." + Component +
                // "AttackEffect". This must match the naming that SortAttackEffectsByEnum compares
                // against.
                IAttackEffect effectBehaviour = Activator.CreateInstance(Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + effectBalancing.Component + "AttackEffect", true, true)) as IAttackEffect;
                // The skill level comes from the character, so CharacterController must already be
                // set. Init assigns it before calling this method.
                effectBehaviour.Init(idCounter, this.CharacterController, skill, effectBalancing, this.CharacterController.GetSkillLevel(skill), this);
                idCounter += 1;
                this.Effects.Add(effectBehaviour);
            }
            // The list is sorted again after every call, so effects added later still follow the
            // priority order.
            string[] priority = Enum.GetNames(typeof(AttackEffectPriority));
            this.Effects.Sort((IAttackEffect effect1, IAttackEffect effect2) => {
                return this.SortAttackEffectsByEnum(priority, effect1.GetType().ToString(), effect2.GetType().ToString());
            });
        }

        /// <summary>
        /// Because this is an iterator, none of the body runs until the caller starts iterating it,
        /// for example as a coroutine; it then finishes within the first step. The two entries are
        /// added to the caller's own dictionary, and Add throws if speed or lastAttackInTurn is
        /// already present.
        /// </summary>
        public virtual IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null) {
            if (parameters == null) {
                parameters = new Dictionary<string, object>();
            }
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            // Marks the character as having used its skill before any VFX or effect runs.
            this.CharacterController.HasUsedSkill = true;

            this.TriggerVisualEffect(VFXTrigger.Start);
            this.TriggerVisualEffect(VFXTrigger.MovementStarted);
            this.FireStateReachedEvent(CombatBehaviourState.MovementStarted);
            // Effects are prepared and the StartUse trigger fires only after the start VFX and the
            // MovementStarted state event.
            this.PrepareAttackEffects(speed, lastAttackInTurn, parameters);
            yield break;
        }

        /// <summary>
        /// Only marks the attack as finished. Unlike CleanUpAttackState, it fires no VFX, no state
        /// events and no FinishUse effects.
        /// </summary>
        public virtual void Abort() {
            this.m_attackFinished = true;
        }

        /// <summary>
        /// With callBase false nothing happens, so overrides can skip the base cleanup. When moved
        /// is true, the Finish state is raised here and then again by the FinishUse trigger inside
        /// FinishAttackEffects, so listeners see it twice. With moved false they see it once.
        /// </summary>
        public virtual void CleanUpAttackState(bool moved = true, bool callBase = true) {
            if (!callBase) {
                return;
            }
            this.m_attackFinished = true;
            if (moved) {
                this.TriggerVisualEffect(VFXTrigger.MovementFinished);
                this.FireStateReachedEvent(CombatBehaviourState.Finish);
            }
            this.TriggerVisualEffect(VFXTrigger.Finish);
            this.FinishAttackEffects(new Dictionary<string, object>());
            this.m_firstVFXImpact = true;
            this.m_firstVFXCollision = true;
            this.m_firstVFXKnockOut = true;
            // Clearing the list lets the same character fire PigKO again in the next attack.
            this.m_pigKOs.Clear();
        }

        /// <summary>
        /// m_attackFinished starts true and is set true by Abort and CleanUpAttackState. Nothing in
        /// this class sets it false, so subclasses decide when an attack counts as running.
        /// </summary>
        public bool IsAttackFinished() {
            return (this.m_attackFinished);
        }

        /// <summary>
        /// The impact point is raised to at least three quarters of this character's capsule height
        /// above its feet: a character at y 0 with height 2 gets pos.y of at least 1.5. The
        /// branches are tried in order and only the first match runs: PvP team, pig or flocker
        /// target, prop, forwarding prop, then a generic Collision trigger. The character is read
        /// from the collider's parent, while the team and prop components are read from the
        /// collider itself.
        /// </summary>
        public virtual void UpdateCollision(RaycastHitInfo hitInfo) {
            this.CharacterController.SetAdjustLookDirectionNextFrame();
            BaseCharacterController otherCharacter = hitInfo.collider.transform.parent != null ? hitInfo.collider.transform.parent.GetComponent<BaseCharacterController>() : null;
            FlockerTeam pvpTeam = hitInfo.collider.transform.GetComponent<FlockerTeam>();

            ArenaProp powerUp = hitInfo.collider.transform.GetComponent<ArenaProp>();
            ArenaPropForwardCollision forwardPropCollision = hitInfo.transform.GetComponent<ArenaPropForwardCollision>();

            Vector3 pos = hitInfo.point;
            pos.y = Mathf.Max(hitInfo.point.y, this.CharacterController.transform.position.y + this.CharacterController.GetCapsuleCollider().height * 0.75f);
            if (pvpTeam != null) {
                this.UpdateHitImpactPvP(pvpTeam, this.CharacterController.CurrentDamage, pos);
            }
            else if (otherCharacter != null && ((otherCharacter.GetType() == this.CharacterController.GetType() && this.CharacterController is PigCharacterController) || (otherCharacter.GetType() != this.CharacterController.GetType() && this.CharacterController is FlockerCharacterController))) {
                // Reached when a pig attacker hits a character of exactly its own runtime type, or
                // a flocker attacker hits a character of a different type. The height uses the
                // shorter of the two capsules: heights 2 and 1.2 with feet at 0 give at least 0.9.
                float height = Mathf.Min(this.CharacterController.GetCapsuleCollider().height, otherCharacter.GetCapsuleCollider().height);
                pos.y = Mathf.Max(hitInfo.point.y, this.CharacterController.transform.position.y + height * 0.75f);
                this.UpdateHitImpactPig(otherCharacter, pos);
            }
            else if (otherCharacter != null && otherCharacter is FlockerCharacterController && this.CharacterController is PigCharacterController) {
                float height = Mathf.Min(this.CharacterController.GetCapsuleCollider().height, otherCharacter.GetCapsuleCollider().height);
                pos.y = Mathf.Max(hitInfo.point.y, this.CharacterController.transform.position.y + height * 0.75f);
                this.UpdateHitImpactFlocker(otherCharacter, hitInfo.point);
            }
            else if (powerUp != null) {
                // Props get the raised pos. Rate limiting of the prop passives happens inside
                // UpdateHitImpactProp.
                this.UpdateHitImpactProp(powerUp, pos);
            }
            else if (forwardPropCollision != null) {
                // The forwarding component gets this character's GameObject. No attack effects or
                // impact VFX fire for this hit.
                forwardPropCollision.Forward(this.CharacterController.gameObject);
            }
            else {
                // Any hit not matched above fires the Collision trigger with the collider's
                // GameObject as target, and then lets a ColliderPiece react to the raw hit.
                this.TriggerAttackEffects(AttackEffectTriggers.Collision, new Dictionary<string, object>() { { "target", hitInfo.collider.gameObject } });
                ColliderPiece piece = hitInfo.collider.gameObject.GetComponent<ColliderPiece>();
                if (piece != null) {
                    piece.OnCollision(hitInfo);
                }
            }

            // Pig-on-pig hits fire PigCollision passives on both sides, with each side getting the other as
            // "target". The same dictionary is reused after its target is changed.
            if (otherCharacter != null && otherCharacter is PigCharacterController) {
                // Runs whenever the hit character is a pig, whichever branch ran above, including
                // for flocker attackers. The reverse trigger on the other pig runs only when this
                // character is also a pig.
                Dictionary<string, object> passiveParameters = new Dictionary<string, object>();
                passiveParameters.Add("target", otherCharacter.gameObject);
                this.CharacterController.TriggerPassiveSkills(BehaviourTriggers.PigCollision, this.m_coreGame.m_CurrentFlockerTeam, passiveParameters);
                if (this.CharacterController is PigCharacterController) {
                    passiveParameters["target"] = this.CharacterController.gameObject;
                    otherCharacter.TriggerPassiveSkills(BehaviourTriggers.PigCollision, this.m_coreGame.m_CurrentFlockerTeam, passiveParameters);
                }
            }

            // Plays FirstCollision once per attack, whatever kind of object was hit.
            // CleanUpAttackState arms the flag again.
            if (this.FirstVFXCollision) {
                this.TriggerVisualEffect(VFXTrigger.FirstCollision);
                this.FirstVFXCollision = false;
            }

            // The movement reflection is requested only after all hit handling and passive
            // triggers for this contact.
            this.CharacterController.MovementBehaviour.ReflectIfNeeded(hitInfo);

            // Hides health previews for targets that were not collected again since the last call.
            this.UpdateHealthChanges();
        }

        /// <summary>
        /// Unlike the other hit methods, this plays no VFX and lets the caller choose the trigger.
        /// </summary>
        public virtual void UpdateHitImpactPowerUp(ArenaProp powerUp, AttackEffectTriggers trigger) {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", powerUp.gameObject);
            this.TriggerAttackEffects(trigger, parameters);
        }

        /// <summary>
        /// Plays the impact VFX at the hit point raised by half the shorter capsule height, then
        /// fires ImpactFlocker. Flocker hits get no critical check and no KO tracking.
        /// </summary>
        public virtual void UpdateHitImpactFlocker(BaseCharacterController otherCharacter, Vector3 hitPoint) {
            this.TriggerVisualEffect(VFXTrigger.FirstImpact, new List<GameObject> { otherCharacter.gameObject }, new Dictionary<GameObject, Vector3> { { otherCharacter.gameObject, this.GetVisualHitPoint(otherCharacter.GetCapsuleCollider(), hitPoint) } });
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", otherCharacter.gameObject);
            parameters.Add("hitpoint", hitPoint);
            this.TriggerAttackEffects(AttackEffectTriggers.ImpactFlocker, parameters);
        }

        /// <summary>
        /// Fires the SpectatorCollision passive with both a target and a spectator entry. The
        /// attack trigger is then chosen by the spectator itself, so different spectators can drive
        /// different effects.
        /// </summary>
        public virtual void UpdateHitImpactSpectator(Spectator spectator, Vector3 hitPoint) {
            this.TriggerVisualEffect(VFXTrigger.FirstImpact, new List<GameObject> { spectator.gameObject }, new Dictionary<GameObject, Vector3> { { spectator.gameObject, this.GetVisualHitPoint(spectator.GetComponentInChildren<CapsuleCollider>(), hitPoint) } });
            this.CharacterController.TriggerPassiveSkills(BehaviourTriggers.SpectatorCollision, this.m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object>() { { "target", spectator.gameObject }, { "spectator", spectator } });
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", spectator.gameObject);
            parameters.Add("hitpoint", hitPoint);
            this.TriggerAttackEffects(spectator.GetAssociatedAttackEffectTrigger(), parameters);
        }

        /// <summary>
        /// damage is passed through as the damage entry for the ImpactPVP effects. The VFX point
        /// uses this character's full capsule height because no target collider is given.
        /// </summary>
        public virtual void UpdateHitImpactPvP(FlockerTeam pvpTeam, float damage, Vector3 hitPoint) {
            if (pvpTeam != null) {
                this.TriggerVisualEffect(VFXTrigger.FirstImpact, new List<GameObject> { pvpTeam.gameObject }, new Dictionary<GameObject, Vector3> { { pvpTeam.gameObject, this.GetVisualHitPoint(null, hitPoint) } });
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", pvpTeam.gameObject);
            parameters.Add("damage", damage);
            parameters.Add("hitpoint", hitPoint);
            this.TriggerAttackEffects(AttackEffectTriggers.ImpactPVP, parameters);
        }

        /// <summary>
        /// Full impact handling runs when the controller's current AttackBehaviour is a
        /// PigShooterAttackBehaviour, when this character is not a pig, or when forceImpact is set.
        /// Otherwise the hit only pushes the target. A dictionary passed in by the caller is
        /// modified in place, with target and hitpoint overwritten.
        /// </summary>
        public virtual void UpdateHitImpactPig(BaseCharacterController otherCharacter, Vector3 hitPoint, bool forceImpact = false, Dictionary<string, object> parameters = null) {
            if (this.CharacterController.AttackBehaviour is PigShooterAttackBehaviour || !(this.CharacterController is PigCharacterController) || forceImpact) {
                this.TriggerVisualEffect(VFXTrigger.FirstImpact, new List<GameObject> { otherCharacter.gameObject }, new Dictionary<GameObject, Vector3> { { otherCharacter.gameObject, this.GetVisualHitPoint(otherCharacter.GetCapsuleCollider(), hitPoint) } });
                if (parameters == null) {
                    parameters = new Dictionary<string, object>();
                }
                parameters["target"] = otherCharacter.gameObject;
                parameters["hitpoint"] = hitPoint;
                // The critical result selects ImpactPigCritical or ImpactPig. The same parameters
                // then feed the PigKO trigger below.
                bool isCrit = this.CheckIfCriticalAttack(hitPoint, otherCharacter);
                this.TriggerAttackEffects(isCrit ? AttackEffectTriggers.ImpactPigCritical : AttackEffectTriggers.ImpactPig, parameters);
                // PigKO fires once per defeated character per attack, and only after the hit
                // effects have run.
                if (otherCharacter.IsDefeated && !this.m_pigKOs.Contains(otherCharacter)) {
                    this.TriggerAttackEffects(AttackEffectTriggers.PigKO, parameters);
                    this.m_pigKOs.Add(otherCharacter);
                }
            }
            else {
                // The push direction is flattened to the ground plane and scaled to this
                // character's push speed times its modifier. An offset of (3, 1, 4) becomes (0.6,
                // 0, 0.8); with a push speed magnitude of 10 and a modifier of 0.5, the target
                // gets (3, 0, 4). A pig target is also knocked back with this character's unscaled
                // push speed.
                Vector3 pushDir = otherCharacter.transform.position - hitPoint;
                pushDir.y = 0f;
                otherCharacter.PushSpeed = (pushDir.normalized * this.CharacterController.PushSpeed.magnitude) * this.CharacterController.PushModifier;
                if (otherCharacter is PigCharacterController) {
                    (otherCharacter as PigCharacterController).KnockBack(this.CharacterController.PushSpeed, this.CheckIfCriticalAttack(hitPoint, otherCharacter));
                }
            }
        }

        /// <summary>
        /// The prop's default Hit runs only when no effect reported handling the ImpactProp
        /// trigger. It uses 0 damage and the attack element.
        /// </summary>
        public virtual void UpdateHitImpactProp(ArenaProp prop, Vector3 hitPoint) {
            if (prop == null || prop.gameObject == null) {
                return;
            }
            // PropCollision passives run before the impact VFX and effects. They are rate-limited
            // per prop, separately from the effects.
            this.TriggerPropCollisionSkills(prop);
            this.TriggerVisualEffect(VFXTrigger.FirstImpact, new List<GameObject> { prop.gameObject }, new Dictionary<GameObject, Vector3> { { prop.gameObject, this.GetVisualHitPoint(null, hitPoint) } });
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("target", prop.gameObject);
            parameters.Add("hitPoint", hitPoint);
            this.AddAdditionalParameters(ref parameters);
            bool wasUsedDefault = false;
            // ImpactProp effects run for non-pig attackers, shooter behaviours, attacks still in
            // progress, or skills whose parameters contain an ImpactProps key; that key's value is
            // not read. Otherwise the effects are skipped and wasUsedDefault stays false, so the
            // prop's default Hit runs.
            if (!(this.CharacterController is PigCharacterController) || this is PigShooterAttackBehaviour || !this.m_attackFinished || this.SkillBalancing.Parameters.ContainsKey("ImpactProps")) {
                wasUsedDefault = this.TriggerAttackEffects(AttackEffectTriggers.ImpactProp, parameters);
            }
            if (!prop.IsDestroyed && !wasUsedDefault) {
                prop.Hit(this.CharacterController.gameObject, 0f, this.m_attackElement);
            }
        }

        /// <summary>
        /// Rate-limits PropCollision passives per prop to one every m_minPropCollisionIntervall seconds
        /// (0.1 by default). For example, hits at 1.00s and 1.05s fire once. A rejected hit does
        /// not move the timestamp forward.
        /// </summary>
        private void TriggerPropCollisionSkills(ArenaProp prop) {
            // Time.time is scaled game time, so slowing or pausing time also stretches the
            // interval.
            if (m_lastPropCollisions.ContainsKey(prop)) {
                float delta = Time.time - m_lastPropCollisions[prop];
                if (delta < m_minPropCollisionIntervall) {
                    return;
                }
                m_lastPropCollisions[prop] = Time.time;
            }
            else {
                m_lastPropCollisions.Add(prop, Time.time);
            }
            this.CharacterController.TriggerPassiveSkills(BehaviourTriggers.PropCollision, this.m_coreGame.m_CurrentFlockerTeam, new Dictionary<string, object>() { { "target", prop.gameObject } });
        }

        /// <summary>
        /// A critical controller created by Init has the final say. Otherwise the target's own
        /// IsCriticalAttack decides, and a null target is never critical.
        /// </summary>
        public virtual bool CheckIfCriticalAttack(Vector3 hitVector, BaseCharacterController other) {
            if (this.m_criticalController != null) {
                return (this.m_criticalController.IsCritical(this.CharacterController, other, this, hitVector));
            }
            return other != null ? other.IsCriticalAttack(hitVector, this.CharacterController) : false;
        }

        /// <summary>
        /// The critical result is passed as backAttack, so a critical hit takes the doubled path. A
        /// pig target then adds its intake modifier on top: 10 damage becomes 12 with a modifier of
        /// 0.2, and 8 with -0.2.
        /// </summary>
        public float GetEstimatedDealtDamage(float damage, Vector3 hitVector, BaseCharacterController other) {
            float dealtDamage = this.GetEstimatedDealtDamage(damage, this.CheckIfCriticalAttack(hitVector, other));
            if (other != null && other is PigCharacterController) {
                dealtDamage += dealtDamage * (other as PigCharacterController).GetDamageIntakeModifier(this.CharacterController);
            }
            return (dealtDamage);
        }

        /// <summary>
        /// hitVector is not read. Criticality comes from the prop comparing against this
        /// character's transform.
        /// </summary>
        public float GetEstimatedDealtDamage(float damage, Vector3 hitVector, ArenaProp other) {
            return (this.GetEstimatedDealtDamage(damage, other.IsCriticalAttack(this.CharacterController.transform)));
        }

        /// <summary>
        /// Front hits give damage times the front modifier times DamageReduction; back hits double
        /// the damage first. With 10 damage, both modifiers at 1 and a reduction of 0.8, a front
        /// hit estimates 8 and a back hit 16. A modifier of 0, as set when the skill has no damage
        /// effect, makes both results 0.
        /// </summary>
        public float GetEstimatedDealtDamage(float damage, bool backAttack) {
            float dealtDamage = damage;
            if (backAttack) {
                dealtDamage = (damage * 2) * this.BackDamageEffectModifier * this.CharacterController.DamageReduction;
            }
            else {
                dealtDamage =  damage * this.FrontDamageEffectModifier * this.CharacterController.DamageReduction;
            }
            return (dealtDamage);
        }

        /// <summary>
        /// The result is the character's facing direction scaled by range. GetCollisionPoints uses
        /// it as the probe direction.
        /// </summary>
        public Vector3 GetSpeedVector(float range, BaseCharacterController character) {
            return character.transform.forward * range;
        }

        /// <summary>
        /// Builds the aiming preview for the shooting HUD by probing along the facing direction
        /// against the Interactables and ArenaBorders layers. On a hit it adds a line to the
        /// contact, a 5.5-unit bounce line along the reflected direction and a marker for where
        /// this character would stop. If the hit object has no IPropController and its parent is a
        /// character, it also adds a marker on that character. Without a hit it adds one straight
        /// line of length range.
        /// </summary>
        public virtual void GetCollisionPoints(float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo) {
            if (list == null) {
                list = new List<ShootingHUDCollisionInformationElement>();
            }
            Vector3 dir = this.GetSpeedVector(range, this.CharacterController);
            int layerMask = 1 << LayerMask.NameToLayer("Interactables");
            layerMask |= 1 << LayerMask.NameToLayer("ArenaBorders");
            if (this.CharacterController.CheckCollision(dir, out hitInfo, range, layerMask, 0.25f)) {
                // The contact point is moved back along the surface normal by this character's
                // capsule radius and flattened to y 0 for the HUD lines.
                Vector3 hitPoint = hitInfo.point + hitInfo.normal * this.CharacterController.GetCapsuleCollider().radius;
                hitPoint.y = 0f;
                list.Add(ShootingHUDCollisionInformationElement.CreateLine(this.CharacterController.transform.position, hitPoint, ShootingHUDInformationEnum.BaseLineWithCollision));
                Vector3 lineEnd = hitPoint;
                Vector3 reflect = Vector3.Reflect(dir, hitInfo.normal).normalized * 5.5f;
                lineEnd += reflect;
                lineEnd.y = 0f;
                list.Add(ShootingHUDCollisionInformationElement.CreateLine(hitPoint, lineEnd, ShootingHUDInformationEnum.BounceLine));
                ShootingHUDCollisionInformationElement other = ShootingHUDCollisionInformationElement.CreateCollisionMarkerSelf(new Vector3(hitPoint.x, 0, hitPoint.z));
                this.AdjustHitPositionsToColliders(ref other, hitInfo, this.CharacterController);
                list.Add(other);
                if (hitInfo.transform.GetComponent<IPropController>() == null && hitInfo.transform.parent.GetComponent<BaseCharacterController>() != null) {
                    list.Add(ShootingHUDCollisionInformationElement.CreateCollisionMarkerOther(hitInfo.transform.position, hitInfo.transform.parent.GetComponent<BaseCharacterController>()));
                }
            }
            else {
                Vector3 endPoint = this.CharacterController.transform.position;
                endPoint += this.CharacterController.transform.forward * range;
                list.Add(ShootingHUDCollisionInformationElement.CreateLine(this.CharacterController.transform.position, endPoint, ShootingHUDInformationEnum.BaseLineWithoutCollision));
            }
        }

        /// <summary>
        /// Sphere and capsule colliders get an exact ray-circle contact; any other collider gets
        /// the simpler offset along the normal. A missing collider leaves the element unchanged.
        /// </summary>
        protected void AdjustHitPositionsToColliders(ref ShootingHUDCollisionInformationElement element, RaycastHit hit, BaseCharacterController bcc) {
            if (hit.collider == null) {
                return;
            }
            if (hit.collider is SphereCollider || hit.collider is CapsuleCollider) {
                this.AdjustHitPositionsToEnemyColliders(ref element, hit, bcc);
            }
            else {
                this.AdjustHitPositionsToBoxColliders(ref element, hit, bcc);
            }
        }

        /// <summary>
        /// Moves the marker off the surface by this character's radius along the hit normal, at
        /// ground height.
        /// </summary>
        private void AdjustHitPositionsToBoxColliders(ref ShootingHUDCollisionInformationElement element, RaycastHit hit, BaseCharacterController bcc) {
            float radius = bcc.GetRadius();
            Vector3 pointOfImpactOrigin = hit.point + radius * hit.normal;
            pointOfImpactOrigin.y = 0f;
            element.Start = pointOfImpactOrigin;
        }

        /// <summary>
        /// Works in the XZ plane. The ray runs 400 units along the facing direction, and the target
        /// circle is grown by this character's radius, so the intersection is where this
        /// character's center would be at contact. For example, radii 0.5 and 0.7 give a circle of
        /// 1.2 around the target. The nearer intersection wins; with none, Start keeps its value.
        /// </summary>
        private void AdjustHitPositionsToEnemyColliders(ref ShootingHUDCollisionInformationElement element, RaycastHit hit, BaseCharacterController bcc) {
            Vector2 origin = new Vector2(bcc.transform.position.x, bcc.transform.position.z);                               // Start of ray, 2D
            Vector2 secondRayPoint = origin + new Vector2(bcc.transform.forward.x, bcc.transform.forward.z) * 400f;        // Direction is forward * (inf)
            Vector2 center = new Vector2(hit.collider.gameObject.transform.position.x, hit.collider.gameObject.transform.position.z); // Circle center
            float radius = 0f;
            if (hit.collider is CapsuleCollider) {
                radius = bcc.GetRadius() + (hit.collider as CapsuleCollider).radius;
            }
            else {
                radius = bcc.GetRadius() + (hit.collider as SphereCollider).radius;
            }
            Vector2[] intersections = ShootingHUD.IntersectionPoint(origin, secondRayPoint, center, radius);
            if (intersections != null && intersections.Length > 0) {
                Vector3 output = Vector3.zero;
                float distance = Single.MaxValue;
                foreach (Vector2 v in intersections) {
                    float d = Vector3.Distance(bcc.transform.position, new Vector3(v.x, 0f, v.y));
                    if (d < distance) {
                        distance = d;
                        output = new Vector3(v.x, 0f, v.y);
                    }
                }
                element.Start = output;
            }
        }

        /// <summary>
        /// Rotates in the XZ plane by an angle in radians and keeps y. For example, (1, 0, 0) with
        /// pi/2 gives (0, 0, 1), the opposite turning sense to the degree-based overload below with
        /// up set to Vector3.up.
        /// </summary>
        protected Vector3 CalculateDirectionWithDelta(Vector3 currentDir, float rotationDelta) {
            Vector3 result = currentDir;
            result.x = currentDir.x * Mathf.Cos(rotationDelta) - currentDir.z * Mathf.Sin(rotationDelta);
            result.z = currentDir.z * Mathf.Cos(rotationDelta) + currentDir.x * Mathf.Sin(rotationDelta);
            return result;
        }

        /// <summary>
        /// The angle is in degrees around the given axis, as Quaternion.AngleAxis expects.
        /// </summary>
        protected Vector3 CalculateDirectionWithDelta(Vector3 direction, Vector3 up, float rotation) {
            return (Quaternion.AngleAxis(rotation, up) * direction);
        }

        /// <summary>
        /// Call once per frame, after that frame's CollectHealthChange calls. For example, with
        /// last {A, B} and this {B}, A's bar is hidden, last becomes {B} and this becomes empty, so
        /// B is hidden next frame unless it is collected again.
        /// </summary>
        public virtual void UpdateHealthChanges() {
            foreach(PigCharacterController pig in this.m_lastFrameHit) {
                if (this.m_thisFrameHit.Contains(pig)) {
                    continue;
                }
                pig.HideHealthBar();
            }
            // A copy is taken because m_thisFrameHit is cleared on the next line and reused.
            this.m_lastFrameHit = new List<PigCharacterController>(this.m_thisFrameHit);
            this.m_thisFrameHit.Clear();

            foreach (var prop in this.m_lastFrameHitProps) {
                if (this.m_thisFrameHitProps.Contains(prop)) {
                    continue;
                }
                prop.HideHealthbar();
            }
            this.m_lastFrameHitProps = new List<ArenaProp>(this.m_thisFrameHitProps);
            this.m_thisFrameHitProps.Clear();
        }

        /// <summary>
        /// Hides every bar shown in the previous frame at once. Entries collected this frame, which
        /// UpdateHealthChanges has not rotated yet, are kept.
        /// </summary>
        public virtual void DisableHealthChange() {
            foreach (PigCharacterController pig in this.m_lastFrameHit) {
                pig.HideHealthBar();
            }
            this.m_lastFrameHit.Clear();

            foreach (var prop in this.m_lastFrameHitProps) {
                prop.HideHealthbar();
            }
            this.m_lastFrameHitProps.Clear();
        }

        /// <summary>
        /// Only pigs get a preview; other characters are ignored. The offset from targetPos to the
        /// pig is passed for both direction arguments.
        /// </summary>
        public virtual void CollectHealthChange(BaseCharacterController hittedCharacter, Vector3 targetPos) {
            PigCharacterController pig = hittedCharacter as PigCharacterController;

            if (pig == null) {
                return;
            }
            float damage = this.GetPigHealthChangePreviewEstimatedDamage(pig, targetPos);
            pig.ShowHealthChangePreview(damage, null, true, pig.transform.position - targetPos, pig.transform.position - targetPos, 0f);
            this.m_thisFrameHit.Add(pig);
        }

        /// <summary>
        /// Goes through the character's current AttackBehaviour rather than this instance. The pig
        /// then turns the dealt damage into received damage using the critical flag and the
        /// incoming direction. Subclasses can override this to preview other values.
        /// </summary>
        protected virtual float GetPigHealthChangePreviewEstimatedDamage(PigCharacterController pig, Vector3 targetPos) {
            return pig.GetEstimatedReceivedDamage(this.CharacterController.AttackBehaviour.GetEstimatedDealtDamage(this.CharacterController.CurrentDamage, targetPos, pig), this.CharacterController, this.CharacterController.AttackBehaviour.CheckIfCriticalAttack(targetPos, pig), pig.GetIncomingAttackDirection(targetPos));
        }

        /// <summary>
        /// The shown damage comes from the prop overload of GetEstimatedDealtDamage, which takes
        /// criticality from the prop rather than from targetPos.
        /// </summary>
        public virtual void CollectHealthChange(ArenaProp prop, Vector3 targetPos) {
            if (prop == null) {
                return;
            }
            prop.ShowHealthbar(this.GetEstimatedDealtDamage(this.CharacterController.CurrentDamage, targetPos, prop));
            this.m_thisFrameHitProps.Add(prop);
        }

        public bool HasDescription() {
            return (true);
        }

        /// <summary>
        /// Returns the localized text for pig_attackskill_label; subclasses can override it with
        /// their own label.
        /// </summary>
        public virtual string BehaviourTypeName {
            get {
                return (DIContainer.GetLocaService().Tr("pig_attackskill_label"));
            }
        }

        /// <summary>
        /// Modifiers stack by multiplication: starting from 1, adding (1.5, 2) and then (2, 1)
        /// gives front 3 and back 2. Adding a 0 sets a modifier to 0 permanently, because
        /// RemoveDamageEffectModifiers skips zero factors.
        /// </summary>
        public void AddDamageEffectModifiers(float front, float back) {
            this.FrontDamageEffectModifier *= front;
            this.BackDamageEffectModifier *= back;
        }

        /// <summary>
        /// Undoes an earlier add by dividing. Removing (1.5, 2) from front 3 and back 2 leaves
        /// front 2 and back 1.
        /// </summary>
        public void RemoveDamageEffectModifiers(float front, float back) {
            if (front != 0f) {
                this.FrontDamageEffectModifier /= front;
            }
            if (back != 0f) {
                this.BackDamageEffectModifier /= back;
            }
        }

        public void ResetDamageEffectModifiers() {
            this.FrontDamageEffectModifier = 1;
            this.BackDamageEffectModifier = 1;
        }

        /// <summary>
        /// Comparison for List.Sort. Each type name is matched against the namespace, plus the enum
        /// name for index i, plus AttackEffect. A type that matches no entry gets int.MaxValue and
        /// sorts after all listed ones. List.Sort is not stable, so effects with equal rank may
        /// change their relative order.
        /// </summary>
        public int SortAttackEffectsByEnum(string[] priority, string effect1, string effect2) {
            int indexEffect1 = int.MaxValue;
            int indexEffect2 = int.MaxValue;
            string typeName = string.Empty;
            for (int i = 0; i < priority.Length; i++) {
                typeName = "PELVAVIO.Combat.CharacterBehaviour." + ((AttackEffectPriority)i).ToString() + "AttackEffect";
                if (effect1 == typeName) {
                    indexEffect1 = i;
                }
                if (effect2 == typeName) {
                    indexEffect2 = i;
                }
            }
            return (indexEffect1.CompareTo(indexEffect2));
        }

        /// <summary>
        /// Lifts the hit point by half of the shorter of the two capsule heights, or half of this
        /// character's height when collider is null. For example, heights 2 and 1.2 lift the point
        /// by 0.6.
        /// </summary>
        protected Vector3 GetVisualHitPoint(CapsuleCollider collider, Vector3 hitPoint) {
            CapsuleCollider ourCollider = this.CharacterController.GetCapsuleCollider();
            float deltaHeight = ourCollider.height;
            if (collider != null && ourCollider.height > collider.height) {
                deltaHeight = collider.height;
            }
            Vector3 visualHitPoint = hitPoint;
            visualHitPoint.y += deltaHeight * 0.5f;
            return (visualHitPoint);
        }

        /// <summary>
        /// A MaxTurnCounter of 0 turns counting off. Otherwise the counter wraps once it drops
        /// below 0: with a maximum of 2, successive calls give 1, 0, 2, 1, 0, 2, a cycle of
        /// MaxTurnCounter + 1 calls.
        /// </summary>
        public void UpdateTurnCounter() {
            if (this.MaxTurnCounter == 0) {
                return;
            }
            this.TurnCounter--;
            if (this.TurnCounter < 0) {
                this.TurnCounter = this.MaxTurnCounter;
            }
        }

        protected void FireStateReachedEvent(CombatBehaviourState state) {
            if (this.OnStateReached != null) {
                this.OnStateReached(this, state);
            }
        }

        /// <summary>
        /// StartUse and FinishUse map to Start and Finish, and the impact triggers map to Impact.
        /// Any other trigger, such as Collision or PigKO, raises no state.
        /// </summary>
        protected void FireStateReachedEvent(AttackEffectTriggers trigger) {
            switch(trigger) {
                case AttackEffectTriggers.StartUse:
                    this.FireStateReachedEvent(CombatBehaviourState.Start);
                    break;
                case AttackEffectTriggers.FinishUse:
                    this.FireStateReachedEvent(CombatBehaviourState.Finish);
                    break;
                case AttackEffectTriggers.ImpactPigCritical:
                case AttackEffectTriggers.ImpactPig:
                case AttackEffectTriggers.ImpactFlocker:
                case AttackEffectTriggers.ImpactPVP:
                case AttackEffectTriggers.ImpactProp:
                case AttackEffectTriggers.ImpactSpectator:
                case AttackEffectTriggers.ImpactSpectatorPig:
                    this.FireStateReachedEvent(CombatBehaviourState.Impact);
                    break;
            }
            return;
        }

        /// <summary>
        /// Non-pig targets are ignored. Pigs are knocked back with this character's current move
        /// speed, not its push speed.
        /// </summary>
        public virtual void KnockBack(BaseCharacterController other, bool critical) {
            if (!(other is PigCharacterController)) {
                return;
            }
            (other as PigCharacterController).KnockBack(this.CharacterController.MoveSpeed, critical);
        }

        /// <summary>
        /// Caps the push at the shooting range: a move speed of magnitude 12 with a range of 10
        /// gives 10.
        /// </summary>
        public virtual float GetPushMagnitude(BaseCharacterController other) {
            return Mathf.Min(this.CharacterController.MoveSpeed.magnitude, this.ShootingMaxRange);
        }

        /// <summary>
        /// true shows the influence VFX for the target and false removes it, both tied to this
        /// behaviour.
        /// </summary>
        protected virtual void OnInfluenceTarget(GameObject target, bool influence) {
            if (influence) {
                this.CharacterController.TriggerInfluenceTargetVFX(this, target);
            }
            else {
                this.CharacterController.RemoveInfluenceVFXForTarget(this, target);
            }
        }

        public virtual void AddIgnore(GameObject obj) {
            // By default, we do not support an ignore list for the skill
        }

        public virtual void RemoveIgnore(GameObject obj) {
            // By default, we do not support an ignore list for the skill
        }

        /// <summary>
        /// The base skill acts only through its own character; overrides can report more.
        /// </summary>
        public virtual List<BaseCharacterController> GetActiveCharacters() {
            return new List<BaseCharacterController>() { this.CharacterController };
        }

        /// <summary>
        /// Only Radius and SpeedInAngles are read, and they are stored under the lower-case keys
        /// radius and speedinangles. A missing or unparseable value leaves its key out, so the
        /// result can be empty.
        /// </summary>
        public virtual Dictionary<string, object> GetVFXParameters() {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            string s = string.Empty;
            float tmp = 0f;
            if (this.SkillBalancing.Parameters.TryGetValue("Radius", out s) && float.TryParse(s, out tmp)) {
                parameters.Add("radius", tmp);
            }
            if (this.SkillBalancing.Parameters.TryGetValue("SpeedInAngles", out s) && float.TryParse(s, out tmp)) {
                parameters.Add("speedinangles", tmp);
            }
            return (parameters);
        }

        /// <summary>
        /// These overloads forward to the character and pass this behaviour as the source of the
        /// effect.
        /// </summary>
        protected void TriggerVisualEffect(VFXTrigger trigger) {
            this.CharacterController.TriggerVisualEffect(trigger, this);
        }

        protected void TriggerVisualEffect(VFXTrigger trigger, List<GameObject> targets, Dictionary<GameObject, Vector3> collisionPoints) {
            this.CharacterController.TriggerVisualEffect(trigger, targets, collisionPoints, this);
        }

        protected void TriggerVisualEffect(VFXTrigger trigger, Vector3 movementTarget) {
            this.CharacterController.TriggerVisualEffect(trigger, movementTarget, this);
        }

        /// <summary>
        /// Every effect is prepared before StartUse fires, so each one already has the current
        /// speed and lastInTurn flag when the trigger arrives.
        /// </summary>
        protected void PrepareAttackEffects(Vector3 speed, bool lastInTurn, Dictionary<string, object> parameters) {
            foreach(IAttackEffect effect in this.Effects) {
                effect.Prepare(speed, lastInTurn);
            }
            this.TriggerAttackEffects(AttackEffectTriggers.StartUse, parameters);
        }

        /// <summary>
        /// The caller's dictionary is copied first, so AddAdditionalParameters and the effects
        /// write only to the copy. A target character's unique passive skills are cached during the
        /// effect loop and cleared afterwards. Every effect runs even after one reports use,
        /// because |= does not short-circuit, and the result is true if any effect returned true.
        /// The state event fires after all effects.
        /// </summary>
        protected bool TriggerAttackEffects(AttackEffectTriggers trigger, Dictionary<string, object> parameters) {
            Dictionary<string, object> finalParameters = new Dictionary<string, object>(parameters);
            this.AddAdditionalParameters(ref finalParameters);
            BaseCharacterController bcc = null;
            if (finalParameters.ContainsKey("target")) {
                GameObject targetObject = finalParameters["target"] as GameObject;
                if (targetObject != null) {
                    bcc = targetObject.GetComponent<BaseCharacterController>();
                    if (bcc != null) {
                        bcc.CacheUniquePassiveSkills();
                    }
                }
            }
            bool wasUsed = false;
            foreach (IAttackEffect effect in this.Effects) {
                wasUsed |= effect.Trigger(trigger, finalParameters);
            }
            this.FireStateReachedEvent(trigger);
            if (bcc != null) {
                bcc.ClearUniquePassiveSkillCache();
            }
            return (wasUsed);
        }

        /// <summary>
        /// FinishUse is delivered while the effects are still active; only after that does each
        /// effect's Finish run.
        /// </summary>
        protected void FinishAttackEffects(Dictionary<string, object> parameters) {
            this.TriggerAttackEffects(AttackEffectTriggers.FinishUse, parameters);
            foreach (IAttackEffect effect in this.Effects) {
                effect.Finish();
            }
        }

        /// <summary>
        /// Parses case-insensitively. A non-enum T logs an error, a missing key returns false
        /// without logging, and an unparseable value logs and returns the default. In every failure
        /// case value is default(T) and the result is false.
        /// </summary>
        protected bool TryGetEnumFromParameters<T>(string key, out T value, Dictionary<string, string> parameters) {
            if (!typeof(T).IsEnum) {
                value = default(T);
                DIContainer.Logger.Error(this.GetType(), "Unable to parse enum from parameters since the provided type is no enumeration: T=" + typeof(T).ToString());
                return (false);
            }
            string s = string.Empty;
            if (!parameters.TryGetValue(key, out s)) {
                value = default(T);
                return (false);
            }
            try {
                value = (T) Enum.Parse(typeof(T), s, true);
                return (true);
            }
            catch (Exception e) {
                value = default(T);
                DIContainer.Logger.Error(this.GetType(), "Unable to parse " + typeof(T).ToString() + " from '" + s + "', using " + value.ToString(), new object[1] { e });
                return (false);
            }
        }
    }
}
