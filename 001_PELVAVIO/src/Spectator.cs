/*
 * Holds a group of spectator assets on fixed root transforms, animates them jumping into place,
 * and reacts when a character or a moving prop touches it. AddSpectatorAsset parents each asset to
 * the next free root, lifts that root and records its resting local position.
 * MoveToDefaultPositions and JumpTo then drive each root's jump handler back to those saved
 * positions, or to positions relative to them. Trigger contacts go through Hit and
 * CollisionWithPig, which add a combo hit and play effects. Those methods then either destroy the
 * assets after their KO animation or, when invincible, only drop loot. When the last asset is
 * destroyed, loot drops and the whole object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

/// <summary>
/// Manages and handles spectator objects (currently only crowd consists of several spectator objects).
/// </summary>
public class Spectator : MonoBehaviour
{
    /// <summary>
    /// What type of spectator this is, currently used for morale effects and such.
    /// </summary>
    public enum SpectatorType { Pig = 0, Flocker = 1 }

    /// <summary>
    /// One root per asset; its count caps how many assets AddSpectatorAsset accepts, and the jump
    /// coroutines expect each root to carry a CharacterJumpHandler and a CurvedMotionTween.
    /// </summary>
    [SerializeField]
    private List<Transform> m_assetRoots;

    [SerializeField]
    private GameObject m_hitVFX = null;

    [SerializeField]
    private GameObject m_deathVFX = null;

    /// <summary>
    /// Minimum (x) and maximum (y) of the random pause between starting successive spawn jumps.
    /// </summary>
    [SerializeField]
    private Vector2 m_spawnDelay = Vector2.zero;

    /// <summary>
    /// When set, hits never remove or destroy the spectator; colliders are ignored only for a while
    /// and loot drops on every hit.
    /// </summary>
    [SerializeField]
    private bool m_invincible = false;

    /// <summary>
    /// Seconds a collider pair stays ignored before collision is restored; only applied while
    /// m_invincible is set.
    /// </summary>
    [SerializeField, ShowIfEnabled("m_invincible")]
    private float m_colliderDeactivationTime = 0.2f;

    public SpectatorType Type { get; set; }

    public int AssetCount
    {
        get
        {
            return m_assetRoots != null? m_assetRoots.Count : 0;
        }
    }

    /// <summary>
    /// Assets in the order they were added, so index i sits under m_assetRoots[i] until
    /// DestroyAsset removes entries.
    /// </summary>
    private List<GameObject> m_spectatorList = new List<GameObject>();
    /// <summary>
    /// Resting local position of each asset's root, captured before the root is lifted, used as the
    /// landing target for jumps.
    /// </summary>
    private Dictionary<GameObject, Vector3> m_assetPositions = new Dictionary<GameObject, Vector3>();

    /// <summary>
    /// Parents the asset to the root indexed by the current asset count, so assets fill roots in
    /// order; once every root is used, further assets are destroyed.
    /// </summary>
    public void AddSpectatorAsset(GameObject asset)
    {
        if (m_spectatorList.Count == m_assetRoots.Count)
        {
            DIContainer.Logger.Error(GetType(), "Too many assets for spectator, ignoring additional asset!");
            Destroy(asset);
            return;
        }

        asset.transform.parent = m_assetRoots[m_spectatorList.Count];
        asset.transform.localPosition = Vector3.zero;
        // Turns the asset to face backwards relative to its root (180 degrees around Y).
        asset.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        asset.transform.localScale = Vector3.one;

        Collider col = asset.GetComponent<Collider>();
        if (col != null) col.enabled = false;
            
        // Lifts the root so the spawn jump starts above its resting spot: a root at (1,0,2) with
        // forward (0,0,1) and a random 3 gets offset (0,15,3) and moves to (1,15,5), while (1,0,2)
        // is saved as the landing point.
        Vector3 offset = transform.forward * Random.Range(0f, 5f);
        offset.y = 15f;
        // The save must come before the offset is applied; adding the same asset twice makes
        // Dictionary.Add throw.
        m_assetPositions.Add(asset, m_assetRoots[m_spectatorList.Count].localPosition);
        m_assetRoots[m_spectatorList.Count].localPosition += offset;

        m_spectatorList.Add(asset);
    }

    /// <summary>
    /// Starts a staggered jump of every asset's root back to its saved position using the named
    /// jump settings, then waits until every tween has stopped; assets with no saved position are
    /// logged and skipped.
    /// </summary>
    public IEnumerator MoveToDefaultPositions(string settings)
    {
        List<CurvedMotionTween> tweens = new List<CurvedMotionTween>();
        foreach (GameObject asset in m_spectatorList)
        {
            if (!m_assetPositions.ContainsKey(asset))
            {
                DIContainer.Logger.Error(GetType(), "No landing position saved for " + asset.name + ", unable to land!");
                continue;
            }

            CharacterJumpHandler handler = asset.transform.parent.GetComponent<CharacterJumpHandler>();
            CurvedMotionTween tween = asset.transform.parent.GetComponent<CurvedMotionTween>();
            Animator anim = asset.GetComponent<Animator>();

            tweens.Add(tween);

            // Each jump runs as its own coroutine so the loop can stagger starts; the final true
            // sits where JumpTo passes its useLocal flag.
            StartCoroutine(handler.JumpToPosition(m_assetPositions[asset], settings, tween, anim, null, false, true));

            yield return new WaitForSeconds(Random.Range(m_spawnDelay.x, m_spawnDelay.y));
        }

        // Waiting after the loop makes this coroutine end only once the last started jump has also
        // finished.
        yield return StartCoroutine(WaitForTweensToFinish(tweens));
    }

    /// <summary>
    /// Jumps every asset to targetPosition offset by the asset's saved root position; a positive
    /// duration overrides the timing of a copied settings object so the shared settings stay
    /// untouched.
    /// </summary>
    public IEnumerator JumpTo(Vector3 targetPosition, string settings, Vector2 jumpDelay, float duration = 0f, bool useLocal = true)
    {
        List<CurvedMotionTween> tweens = new List<CurvedMotionTween>();
        foreach (GameObject asset in m_spectatorList)
        {
            CharacterJumpHandler handler = asset.transform.parent.GetComponent<CharacterJumpHandler>();
            CurvedMotionTween tween = asset.transform.parent.GetComponent<CurvedMotionTween>();
            Animator anim = asset.GetComponent<Animator>();

            tweens.Add(tween);

            JumpSettings jumpSettings = handler.GetSettings(settings);
            if (duration > 0f)
            {
                // For example, a duration of 0.8 makes every jump take 0.8 seconds whatever timing
                // the named settings use.
                jumpSettings = new JumpSettings(jumpSettings);
                jumpSettings.m_TimingType = CHMotionTween.TimingTypes.Duration;
                jumpSettings.m_TimingValue = duration;
            }
            // The saved resting position is added to targetPosition so the group keeps its
            // formation: saved (1,0,2) with target (10,0,0) lands at (11,0,2).
            StartCoroutine(handler.JumpToPosition(targetPosition + m_assetPositions[asset], jumpSettings, tween, anim, null, false, useLocal));

            yield return new WaitForSeconds(Random.Range(jumpDelay.x, jumpDelay.y));
        }

        yield return StartCoroutine(WaitForTweensToFinish(tweens));
    }

    /// <summary>
    /// Coroutine that checks whether the given tweens have all completed, waits until that has occurred.
    /// </summary>
    private IEnumerator WaitForTweensToFinish(List<CurvedMotionTween> tweens)
    {
        // A null or empty list ends at once; otherwise the loop polls once per frame and yields at
        // least one frame, even if every tween has already stopped.
        if (tweens != null && tweens.Count > 0)
        {
            bool allFinished = false;
            while (!allFinished)
            {
                allFinished = true;
                foreach (CurvedMotionTween tween in tweens)
                {
                    if (!tween.IsPlaying) continue;

                    allFinished = false;
                    break;
                }

                yield return null;
            }
        }
    }

    /// <summary>
    /// Handles a spectator attack hit, creating effects and setting off combo/hit behaviour.
    /// </summary>
    public void Hit(Collider other = null)
    {
        // Without a collider there is no attacker and the effect origin is one unit in front of
        // the first asset, or of this object when it has no assets; with a collider the controller
        // is searched in its parents, then on the object itself.
        BaseCharacterController attacker = null;
        if (other == null)
            CreateHitFX(m_spectatorList.Count > 0 ? m_spectatorList[0].transform.position + m_spectatorList[0].transform.forward : transform.position + transform.forward);
        else
        {
            CreateHitFX(other.transform.position);
            attacker = other.transform.GetComponentInParent<BaseCharacterController>();
            if (attacker == null)
                attacker = other.transform.GetComponent<BaseCharacterController>();
        }

        // The hit point passed on is the first asset's position, not the collider's.
        CollisionWithPig(attacker, m_spectatorList.Count > 0 ? m_spectatorList[0].transform.position : transform.position);
    }

    /// <summary>
    /// Flocker characters and pig-shooter attackers are treated as attacks on the spectator; other
    /// characters only have collision briefly suspended; non-characters count only as a moving
    /// ArenaPropMoveable.
    /// </summary>
    public void OnTriggerEnter(Collider col)
    {
        BaseCharacterController attacker = col.transform.GetComponentInParent<BaseCharacterController>();
        if (attacker == null)
            attacker = col.transform.GetComponent<BaseCharacterController>();		
		
        if (attacker != null)
        {
            // Check if it's a special case for damage
            if (attacker is FlockerCharacterController || attacker.AttackBehaviour is PigShooterAttackBehaviour)
            {
                // AoE and throw-pig attacks return before any passive skill is triggered.
                BaseAttackBehaviour attackBehaviour = attacker.AttackBehaviour as BaseAttackBehaviour;
                // Ground effects shouldn't be handled here
                if (attackBehaviour is AoeAttackBehaviour || attackBehaviour is ThrowPigAttackBehaviour)
                    return;

                // Spectator is handled like an enemy, and reacts to the attack.
                if (attackBehaviour != null && attackBehaviour.HasDamageEffect)
                {
                    attackBehaviour.UpdateHitImpactSpectator(this, this.transform.position); // Hit impact where this overlaps with the attack
                    return;
                }
                else
                    Hit(col);	// Fallback
            }
            // Otherwise, this should only ignore collision for a split twinkle, and see that we are colliding to avoid operations
            else
            {
                // Other characters cause no hit, combo or loot here, only the collider suspension
                // and the passive skill trigger below.
                IgnoreCollisionForIntervall(col, m_colliderDeactivationTime);
            }

            // Trigger any passive skills that might react to us being attacked.
            attacker.TriggerPassiveSkills(PELVAVIO.Shared.vLatest.BalancingData.BehaviourTriggers.SpectatorCollision, MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_CurrentFlockerTeam, new Dictionary<string, object>()
            {
                { "target", gameObject }, { "spectator", this }, { "hitpoint", transform.position }
            });
        }
        else
        {
            ArenaPropMoveable prop = col.transform.GetComponent<ArenaPropMoveable>();
            if (prop != null)
            {
                // Only a prop that is currently moving counts as a hit; a resting prop is ignored.
                if (prop.CurrentSpeed.sqrMagnitude > 0f)
                {
                    Hit(col);
                    IgnoreCollisionForIntervall(col, m_colliderDeactivationTime);
                }
            }
        }
    }

    /// <summary>
    /// Used when a pig either hits this spectator (normally) or when a player pig jumps into the optional collider.
    /// </summary>
    public void CollisionWithPig(BaseCharacterController attacker, Vector3 hitPoint)
    {
        // The attacker may be null, as when Hit has no collider; the combo hit is still added in
        // that case.
        if (attacker != null)
            IgnoreCollisionForIntervall(attacker.GetCapsuleCollider(), m_colliderDeactivationTime);

        // RemoveSpectator frees the slot and queues a replacement in the manager; disabling this
        // collider stops further trigger contacts while the assets play their KO.
        if (!m_invincible)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>().RemoveSpectator(this);
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = false;
        }
		
        CoreGamePlayBase coreGameScript = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        coreGameScript.AddComboHit(attacker, GetComboHitType());

        // Iterates over a copy because DestroyAsset removes from m_spectatorList; with no Animator
        // it reaches that removal synchronously inside StartCoroutine.
        foreach (GameObject asset in new List<GameObject>(m_spectatorList))
        {
            if (asset == null)
                continue;

            // Reset animation states
            Animator anim = asset.GetComponentInChildren<Animator>();			
            if (anim != null)
                anim.SetTrigger("GetHit");

            // If not invincible, run a coroutine that will destroy the thing after the KO animation finished, and drop some loot
            if (!m_invincible)
                coreGameScript.StartCoroutine(DestroyAsset(asset, anim));
            // Otherwise just drop loot
            else
                DropLoot();
        }
    }

    /// <summary>
    /// Ignores collision between this object's collider and other, doing nothing if either is
    /// missing; the pair is restored after intervall seconds only when invincible, otherwise it
    /// stays ignored.
    /// </summary>
    private void IgnoreCollisionForIntervall(Collider other, float intervall)
    {
        Collider col = GetComponent<Collider>();
        if (col == null || other == null)
            return;

        Physics.IgnoreCollision(col, other, true);
        if (m_invincible)
            StartCoroutine(AllowCollisionAfterTime(col, other, intervall));
    }

    private IEnumerator AllowCollisionAfterTime(Collider self, Collider other, float intervall)
    {
        if (self == null || other == null)
            yield break;

        yield return new WaitForSeconds(intervall);
        Physics.IgnoreCollision(self, other, false);
        yield break;
    }

    /// <summary>
    /// Destroys spectator asset after KO animation has finished, drops loot at point.
    /// </summary>
    private IEnumerator DestroyAsset(GameObject asset, Animator anim)
    {
        // Waits until the base layer is in a state tagged KOState that has played to its end
        // (normalizedTime 1.0); with no Animator the asset goes at once.
        if (anim != null)
        {
            int layer = anim.GetLayerIndex("Base Layer");
            yield return new WaitUntil(() => anim.GetCurrentAnimatorStateInfo(layer).IsTag("KOState") &&
                            anim.GetCurrentAnimatorStateInfo(layer).normalizedTime >= 1.0f);
        }

        CreateDeathFX(asset);

        if (m_spectatorList.Contains(asset))
            m_spectatorList.Remove(asset);
        Destroy(asset);

        // After the last asset, loot drops once for the group and the spectator object is
        // destroyed; DropLoot then sees an empty list and uses this object's position with zero
        // spread.
        if (m_spectatorList.Count <= 0)
        {
            DropLoot();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Rolls the spectator_loot table and stops if the table is missing or yields nothing; loot is
    /// added to the combat's extra dropped loot and shown as visual loot only while a
    /// CoreGamePlayBase is registered.
    /// </summary>
    private void DropLoot()
    {
        List<LootDropTable> lootTables = new List<LootDropTable>();
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetLootTable("spectator_loot", out lootTables))
            return;

        List<Requirement> reqList = new List<Requirement>();
        List<LootDropResult> loot = DIContainerLogic.LootService.GenerateLoot(lootTables, 1, DIContainer.Player, out reqList);
        if (loot == null || loot.Count <= 0)
            return;

        // Skip when defeated outside of gamemode for now.		
        CoreGamePlayBase currentGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (currentGame != null)
        {
            currentGame.m_persistentCombatContainer.CombatStartSharedDataObject.AdditionalDroppedLoot.AddRange(loot);
            List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(loot, false);

            if (m_spectatorList.Count > 0)
                currentGame.CreateVisualLoot(m_spectatorList[0].transform.position, GetColliderRadius(m_spectatorList[0]) * 1.5f, items, false);
            else
                currentGame.CreateVisualLoot(transform.position, 0f, items, false);
        }
    }

    /// <summary>
    /// Gets the "width" of the collider of the passed game object, so that loot can be positioned behind it.
    /// </summary>
    public float GetColliderRadius(GameObject obj)
    {
        // Returns twice the radius for capsule and sphere colliders and the larger of a box's X
        // and Z sizes, so size (2,1,3) gives 3; any other collider type, or none, gives 0. All
        // values are the collider's own unscaled dimensions.
        Collider col = obj.GetComponent<Collider>();
        if (col == null)
            return 0f;

        if (col is CapsuleCollider)
            return (col as CapsuleCollider).radius * 2f;
        if (col is SphereCollider)
            return (col as SphereCollider).radius * 2f;
        if (col is BoxCollider)
        {
            BoxCollider boxCol = col as BoxCollider;
            return boxCol.size.x > boxCol.size.z ? boxCol.size.x : boxCol.size.z;
        }
        return 0f;
    }

    /// <summary>
    /// Creates death VFX at asset anchor point.
    /// </summary>
    private void CreateDeathFX(GameObject asset)
    {
        // Nothing plays without a death VFX; the prefab's name serves as the effect setting key.
        if (m_deathVFX == null)
            return;

        Dictionary<GameObject, Vector3> hitPositions = new Dictionary<GameObject, Vector3>();
        // The centre anchor is used as the collision point when the asset has an AssetController,
        // otherwise its transform position.
        AssetController controller = asset.GetComponent<AssetController>();
        if (controller != null)
        {
            hitPositions.Add(asset, controller.GetAnchor(AssetControllerAnchor.AnchorCenter).position);
        }
        else
        {
            hitPositions.Add(asset, asset.transform.position);
        }

        VisualEffectPlayData playData = new VisualEffectPlayData(asset, new List<GameObject>() { asset }, null);
        playData.CollisionPoints = hitPositions;

        VisualEffectPlayer player = DIContainer.GetVisualEffectPlayer();
        if (player != null)
        {
            player.TryPlayEffectSetting(playData, m_deathVFX.name, VFXTrigger.Start);
        }
    }

    /// <summary>
    /// Creates hit VFX directed at attacking pig.
    /// </summary>
    private void CreateHitFX(Vector3 other)
    {
        // Each asset with an AssetController gets an impact point half a unit from its face anchor
        // toward other: an asset at the origin and other at (4,0,3) give direction (0.8,0,0.6) and
        // offset (0.4,0,0.3). Assets without a controller get no point but are still passed as
        // targets.
        if (m_hitVFX == null)
            return;

        // Determine impact positions
        Dictionary<GameObject, Vector3> hitPositions = new Dictionary<GameObject, Vector3>();
        foreach (GameObject asset in m_spectatorList)
        {
            AssetController controller = asset.GetComponent<AssetController>();
            if (controller != null)
            {
                Vector3 impactPos = controller.GetAnchor(AssetControllerAnchor.AnchorFace).position + (other - asset.transform.position).normalized * 0.5f;
                hitPositions.Add(asset, impactPos);
            }
        }
        // Create visual effects
        VisualEffectPlayData playData = new VisualEffectPlayData(gameObject, m_spectatorList, null);
        playData.CollisionPoints = hitPositions;

        VisualEffectPlayer player = DIContainer.GetVisualEffectPlayer();
        if (player != null)
        {
            player.TryPlayEffectSetting(playData, m_hitVFX.name, VFXTrigger.Impact);
        }
    }

    /// <summary>
    /// Gets a trigger for attacking pigs based on the type of spectator. Used for attack effect upgrades.
    /// </summary>
    public PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers GetAssociatedAttackEffectTrigger()
    {
        // Types other than Flocker and Pig fall back to the generic ImpactSpectator trigger.
        switch (Type)
        {
            case SpectatorType.Flocker: return PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorFlocker;
            case SpectatorType.Pig: return PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectatorPig;
        }
        return PELVAVIO.Shared.vLatest.BalancingData.AttackEffectTriggers.ImpactSpectator;
    }

    private ComboMeter.ComboHitType GetComboHitType()
    {
        // Same mapping for combo hits, falling back to Default.
        switch (Type)
        {
            case SpectatorType.Flocker: return ComboMeter.ComboHitType.SpectatorFlocker;
            case SpectatorType.Pig: return ComboMeter.ComboHitType.SpectatorPig;
        }
        return ComboMeter.ComboHitType.Default;
    }

    public void SetAnimatorBool(string name, bool value)
    {
        // Only Animators on the asset root are set, and assets without one are skipped, whereas
        // CollisionWithPig also searches children.
        foreach (GameObject asset in m_spectatorList)
        {
            Animator anim = asset.GetComponent<Animator>();
            if (anim == null)
                continue;

            anim.SetBool(name, value);
        }
    }
}
