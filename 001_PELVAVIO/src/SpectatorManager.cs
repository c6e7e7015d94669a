/*
 * Spawns pig spectators into free slots found under a root object and tracks the ones alive. Awake
 * registers the manager, collects the slots and drops empty names. It also reads the maximum count
 * and per-range limits from balancing, and the maximum becomes zero when the player lacks the
 * unlock item. Each removal queues one replacement, and UpdateManager spends that queue through
 * FillRandomSlot. FillRandomSlot picks a random free slot and setup and has CreateSpectator build
 * the spectator from random assets. The slot receives the new spectator and starts its spawn jump.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main script for managing spectators.
/// </summary>
public class SpectatorManager : MonoBehaviour
{
    [Space(5), SerializeField]
    private GameObject m_slotRoot = null;

    // Must contain pigs only, otherwise useless
    [SerializeField]
    private List<string> m_spectatorSetups = new List<string>() { "Spectator_Single", "Spectator_Duo", "Spectator_Trio" };

    [SerializeField]
    private List<string> m_spectatorAssets = new List<string>() {   "Pig_Spectator_FlagAndGlasses", "Pig_Spectator_AfroAndVuvuzela", "Pig_Spectator_FoodAndDrink",
                                                                    "Pig_Spectator_GiantHand", "Pig_Spectator_PomPoms", "Pig_Spectator_Scarf", "Pig_Spectator_ScarfAndTrikot",
                                                                    "Pig_Spectator_Trikot" };

    /// <summary>
    /// Hard cap on live spectators; Awake replaces it from balancing, or with 0 when spectators are
    /// locked.
    /// </summary>
    private int m_maximumSpectatorCount = 3;

    private List<Spectator> m_spectatorList = new List<Spectator>();
    private List<SpectatorSlot> m_spectatorSlotList = new List<SpectatorSlot>();

    /// <summary>
    /// Spectators waiting to be spawned, raised by RemoveSpectator or IncreasePigSpectatorCount and
    /// lowered by one per successful spawn; it starts at 0, so nothing spawns until something
    /// queues one.
    /// </summary>
    private int m_queuedUpSpectators = 0;
    /// <summary>
    /// Null when balancing defines no limits; GetCurrentPigSpectatorMaximum treats both range ends
    /// as inclusive.
    /// </summary>
    private Dictionary<Vector2, int> m_pigSpectatorLimits;  // Wave range in key, limit in value
    private CoreGamePlayBase m_coreGame;

    private void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<SpectatorManager>(this);

        foreach (SpectatorSlot child in m_slotRoot.GetComponentsInChildren<SpectatorSlot>())
            m_spectatorSlotList.Add(child);

        // Walking backwards keeps RemoveAt from shifting entries not yet visited.
        for (int i = m_spectatorSetups.Count - 1; i >= 0; i--)
            if (string.IsNullOrEmpty(m_spectatorSetups[i]))
                m_spectatorSetups.RemoveAt(i);
        for (int i = m_spectatorAssets.Count - 1; i >= 0; i--)
            if (string.IsNullOrEmpty(m_spectatorAssets[i]))
                m_spectatorAssets.RemoveAt(i);

        // An out argument is always assigned by the callee, so the starting value of 3 cannot be
        // relied on after a failed lookup and is set again.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("spectator_maximum", out m_maximumSpectatorCount))
        {
            DIContainer.Logger.Warn(GetType(), "No spectator_maximum defined in global balancing, using default of 3.");
            m_maximumSpectatorCount = 3;
        }

        // Without the unlock item the cap is 0, so FillRandomSlot always refuses and no spectator
        // spawns.
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_spectators", string.Empty) <= 0)
        {
            m_maximumSpectatorCount = 0;
        }

        LoadPigSpectatorLimits();
    }

    private void Start()
    {
        m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<SpectatorManager>();
    }

    /// <summary>
    /// Spawns queued spectators while there are free slots, room under the cap and room under the
    /// pig limit; returns without spawning if either name list is empty or no pigs are alive.
    /// </summary>
    public void UpdateManager()
    {
        if (m_spectatorSetups == null || m_spectatorSetups.Count <= 0 ||
            m_spectatorAssets == null || m_spectatorAssets.Count <= 0) return;

        if (m_coreGame != null && m_coreGame.GetAlivePigAmount() <= 0) return;

        // The limit depends on the current alive pig amount, looked up in the configured ranges.
        int pigMax = GetCurrentPigSpectatorMaximum();
        
        // Free slots available
        if (m_spectatorList.Count < m_spectatorSlotList.Count && m_spectatorList.Count < m_maximumSpectatorCount &&
            GetPigSpectatorCount() < pigMax)
        {
            // Fill all slots
            for (int i = m_spectatorList.Count; i < m_spectatorSlotList.Count; i++)
            {
                // Nothing has been queued up, or pig maximum has been reached, abort
                if (m_queuedUpSpectators <= 0 || m_spectatorList.Count >= pigMax)
                    break;

                // At most one attempt per slot that was free when the loop began; a failed attempt
                // leaves the queue unchanged.
                if (FillRandomSlot(Spectator.SpectatorType.Pig, m_spectatorSetups, m_spectatorAssets, "AssetProviderCombat"))
                    m_queuedUpSpectators -= 1;
            }
        }
    }

    public void IncreasePigSpectatorCount()
    {
        m_queuedUpSpectators++;
    }

    /// <summary>
    /// Gets a random unoccupied spectator slot.
    /// </summary>
    private SpectatorSlot GetRandomSlot()
    {
        // Picks uniformly among slots whose m_spectatorChild is null and returns null when all are
        // taken.
        List<SpectatorSlot> freeSlots = new List<SpectatorSlot>();

        foreach (SpectatorSlot slot in m_spectatorSlotList)
        {
            if (slot.m_spectatorChild == null)
                freeSlots.Add(slot);
        }
        return freeSlots.Count > 0 ? freeSlots[Random.Range(0, freeSlots.Count)] : null;
    }

    /// <summary>
    /// Creates a spectator instance with the given spectator setup and assets.
    /// </summary>
    private Spectator CreateSpectator(Spectator.SpectatorType type, string setup, List<string> assets, string assetProvider)
    {
        // Logs and returns null if assets is empty, the setup cannot be loaded or it lacks a
        // Spectator; the setup always comes from AssetProviderCombat while assets come from
        // assetProvider.
        if (assets == null || assets.Count <= 0)
        {
            DIContainer.Logger.Error(GetType(), "No assets specified for new spectator, ignoring spawn.");
            return null;
        }

        // Try to instantiate the given setup gameobject
        GameObject setupPrefab = DIContainer.GetAssetProvider("AssetProviderCombat").GetObject(setup) as GameObject;
        if (setupPrefab == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to load prefab " + setup + " from AssetProviderCombat, unable to spawn spectator setup!");
            return null;
        }
        GameObject obj = Instantiate(setupPrefab) as GameObject;
        Spectator spec = obj.GetComponent<Spectator>();
        if (spec == null)
        {
            DIContainer.Logger.Error(GetType(), "Instantiated spectator setup is missing a Spectator component, destroying it.");
            Destroy(obj);
            return null;
        }

        spec.Type = type;

        // Create random assets that fit the setup
        int assetCount = spec.AssetCount;
        List<string> availableAssets = new List<string>(assets);
        // Draws without repetition until the pool runs out, then refills it: with 3 roots and
        // assets A and B, the first two picks are A and B in random order and the third is either
        // one again.
        for (int i = 0; i < assetCount; i++)
        {
            // If no assets have been left, "duplicate" the list (so get a copy of the same)
            if (availableAssets.Count <= 0)
                availableAssets.AddRange(assets);

            // Get a random asset and remove it from list so it is not chosen anymore
            string assetName = availableAssets[Random.Range(0, availableAssets.Count)];
            availableAssets.Remove(assetName);
            
            // Get asset go
            GameObject assetPrefab = DIContainer.GetAssetProvider(assetProvider).GetObject(assetName) as GameObject;
            // A missing prefab leaves one root unused; since AddSpectatorAsset fills roots by
            // count, later assets move up to earlier roots.
            if (assetPrefab == null)
            {
                DIContainer.Logger.Error(GetType(), "Unable to locate asset " + assetName + " in AssetProviderCombat for spectator.");
                continue;
            }

            GameObject assetObj = Instantiate(assetPrefab) as GameObject;
            spec.AddSpectatorAsset(assetObj);
        }

        // Flocker spectators start with Active set on their asset Animators.
        if (spec.Type == Spectator.SpectatorType.Flocker)
            spec.SetAnimatorBool("Active", true);

        return spec;
    }

    /// <summary>
    /// Creates an instance with the passed specification and inserts it into a random slot if one is avaiable.
    /// </summary>
    public bool FillRandomSlot(Spectator.SpectatorType type, List<string> setups, List<string> assets, string assetProvider = "AssetProviderCombat")
    {
        // Returns false when at the cap, when no slot is free, when the random setup name is empty
        // or when creation fails; on success the slot receives the spectator, starting its spawn
        // jump, and it is tracked here.
        if (m_spectatorList.Count >= m_maximumSpectatorCount)
            return false;

        SpectatorSlot slot = GetRandomSlot();
        if (slot == null)
        {
            DIContainer.Logger.Error(GetType(), "Unable to get a random free slot to fill, not spawning spectator.");
            return false;
        }

        // Integer Random.Range excludes its upper bound, so every index of setups can be picked.
        string setup = setups[UnityEngine.Random.Range(0, setups.Count)];

        if (string.IsNullOrEmpty(setup))
        {
            DIContainer.Logger.Error(GetType(), "Chosen spectator setup is invalid, skipping spectator spawning.");
            return false;
        }

        Spectator spec = CreateSpectator(type, setup, assets, assetProvider);
        if (spec == null)
        {
            DIContainer.Logger.Error(GetType(), "Chosen spectator could not be created!");
            return false;
        }

        slot.AddSpectator(spec);
        m_spectatorList.Add(spec);
        return true;
    }
    
    /// <summary>
    /// Is called on destruction of spectator, removes it from its respective slot (if any).
    /// </summary>
    public void RemoveSpectator(Spectator spec)
    {
        // Clears every slot holding spec, queues one replacement and stops tracking it; a
        // spectator that was never tracked still adds to the queue.
        foreach (SpectatorSlot slot in m_spectatorSlotList)
        {
            if (slot.m_spectatorChild == spec)
                slot.RemoveSpectator();
        }
        IncreasePigSpectatorCount();
        m_spectatorList.Remove(spec);
    }

    /// <summary>
    /// Used by jump mechanic, returns a list of all spectators within the given range.
    /// </summary>
    public List<Spectator> GetAllSpectatorsWithinDistance(Vector3 point, float distance)
    {
        // The first collider in each spectator's hierarchy widens the range by half its horizontal
        // bounds diagonal, so bounds (2,5,2) become (2,0,2) with magnitude about 2.83 and radius
        // about 1.41; with no collider 0.5 is used, and the distance itself is measured in 3D.
        List<Spectator> foundSpecs = new List<Spectator>();
        foreach (Spectator obj in m_spectatorList)
        {
            if (obj == null) continue;

            Collider col = obj.GetComponentInChildren<Collider>();
            float colRadius = 0.5f;
            if (col != null)
            {
                Vector3 bounds = col.bounds.size;
                bounds.y = 0;
                colRadius = bounds.magnitude / 2;
            }

            if (obj != null && (point - obj.transform.position).magnitude < distance + colRadius)
                foundSpecs.Add(obj);
        }
        return foundSpecs;
    }

    /// <summary>
    /// Returns the limit of the first range containing the alive pig amount: with ranges 1:3 giving
    /// 1 and 4:6 giving 2, five alive pigs give 2; with no limits or no match the overall maximum
    /// is returned.
    /// </summary>
    private int GetCurrentPigSpectatorMaximum()
    {
        if (m_coreGame == null)
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        int currentWave = m_coreGame.GetAlivePigAmount();

        if (m_pigSpectatorLimits == null || m_pigSpectatorLimits.Count < 1)
            return m_maximumSpectatorCount;

        foreach (KeyValuePair<Vector2, int> range in m_pigSpectatorLimits)
        {
            if (currentWave >= range.Key.x && currentWave <= range.Key.y)
                return range.Value;
        }
        return m_maximumSpectatorCount;
    }

    /// <summary>
    /// Counts Pig-type spectators only.
    /// </summary>
    private int GetPigSpectatorCount()
    {
        int count = 0;

        if (m_spectatorList == null)
            return count;

        foreach (Spectator spec in m_spectatorList)
        {
            if (spec.Type != Spectator.SpectatorType.Pig)
                continue;

            count++;
        }
        return count;
    }

    /// <summary>
    /// Parses entries of the form MIN:MAX, LIMIT after removing spaces: "2:4, 1" becomes range
    /// (2,4) with limit 1 and "5,2" becomes range (5,5) with limit 2. Entries without a comma, or
    /// with an unparsable limit or minimum, are skipped; an unparsable maximum falls back to the
    /// minimum.
    /// </summary>
    private void LoadPigSpectatorLimits()
    {
        List<string> limits;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetStringList("spectator_pig_limits", out limits))
        {
            DIContainer.Logger.Warn(GetType(), "No spectator_pig_limits defined in global balancing, ignoring limits and always using maximum.");
            m_pigSpectatorLimits = null;
            return;
        }

        m_pigSpectatorLimits = new Dictionary<Vector2, int>();
        foreach (string limit in limits)
        {
            string[] parts = limit.Replace(" ", string.Empty).Split(',');
            if (parts.Length < 2)
            {
                DIContainer.Logger.Warn(GetType(), "No limit specified for range " + limit + ", ignoring it. Please specify a range as follows: MIN:MAX, LIMIT;");
                continue;
            }

            int rangeMax;
            if (!int.TryParse(parts[1], out rangeMax))
            {
                DIContainer.Logger.Warn(GetType(), "Invalid limit specified for range " + parts[0] + ": " + parts[1] + "; ignoring range.");
                continue;
            }

            parts = parts[0].Replace(" ", string.Empty).Split(':');
            if (parts.Length < 1)
            {
                DIContainer.Logger.Warn(GetType(), "Range " + limit + " is invalid, ignoring it. Please specify a range as follows: MIN:MAX, LIMIT;");
                continue;
            }

            Vector2 range = new Vector2();
            if (!float.TryParse(parts[0], out range.x))
            {
                DIContainer.Logger.Warn(GetType(), "Minimum value of range " + limit + " is invalid, ignoring the range. Please specify a range as follows: MIN:MAX, LIMIT;");
                continue;
            }
            if (parts.Length < 2)
            {
                range.y = range.x;
            }
            else
            {
                if (!float.TryParse(parts[1], out range.y))
                {
                    DIContainer.Logger.Warn(GetType(), "Maximum value of range " + limit + " is invalid, using minimum as maximum.");
                    range.y = range.x;
                }
            }

            // A range that appears twice makes Dictionary.Add throw an ArgumentException.
            m_pigSpectatorLimits.Add(range, rangeMax);
        }
    }
}
