/*
 * Pairs a flocker's balancing record with its mutable per-instance data object and exposes both as
 * an inventory item and as a character. Health and damage start from base balancing stats and are
 * scaled by level and then prestige progression percentages. A power value built from them is
 * cached per level and prestige pair, and it drives the sorting and strongest-flocker helpers.
 * Experience and prestige experience are added recursively, spending the points each next level
 * costs. Evolution, level caps and prestige-fuse eligibility are looked up in providers and global
 * gameplay values by composed string keys, and static helpers search and sync the inventory's
 * flocker bucket.
 */
using Chimera.Library.Components.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;

namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    /// <summary>
    /// container for card data including balancing and metadata that is stored on client and server
    /// </summary>
    public class FlockerSharedGameData : InventoryItems.IInventoryItemSharedGameData, ICharacter
    {
        private bool _isInTeam;
        private FlockerBalancingData _balancingData;
        /// <summary>
        /// Holds the per-instance state that Level, Experience, PrestigeLevel, SkillLevel,
        /// ItemValue and the other stat properties read and write through, so it must be assigned
        /// before any of them is used.
        /// </summary>
        private FlockerSharedDataObject _dataObject;
        private bool _sellInProgress;
        private EquipmentSource _equipmentSource;

        public bool IsInTeam
        {
            get { return _isInTeam; }
            set { _isInTeam = value; }
        }

        public FlockerBalancingData BalancingData
        {
            get { return _balancingData; }
            set { _balancingData = value; }
        }

        public FlockerSharedDataObject Data
        {
            get { return _dataObject; }
            set { _dataObject = value; }
        }

        public bool SellInProgress
        {
            get { return _sellInProgress; }
            set { _sellInProgress = value; }
        }

        #region Initialization

        /// <summary>
        /// Returns this so calls can be chained, as CreateFromInstance does with SetBalancingData.
        /// </summary>
        public FlockerSharedGameData SetInstancedData(FlockerSharedDataObject instance)
        {
            Data = instance;
            return this;
        }

        public FlockerSharedGameData SetBalancingData(FlockerBalancingData balancing)
        {
            BalancingData = balancing;
            return this;
        }

        /// <summary>
        /// Reads BalancingData.NameId, so BalancingData must already be set. A fresh instance
        /// starts at Level 0, PrestigeLevel 0 and Value 0, but at SkillLevel 1.
        /// </summary>
        public FlockerSharedGameData CreateNewInstance()
        {
            SetInstancedData(
                new FlockerSharedDataObject
                {
                    NameId = BalancingData.NameId, Level = 0, PrestigeLevel = 0, Value = 0, SkillLevel = 1
                });
            return this;
        }

        public FlockerSharedGameData CreateNewInstance(string nameId,
            IBalancingDataProvider<FlockerBalancingData> balancingDataProvider)
        {
            // Looks up the balancing record for nameId first, because the parameterless
            // CreateNewInstance copies its NameId into the new data object.
            return SetBalancingData(balancingDataProvider.GetBalancingData(nameId)).CreateNewInstance();
        }

        public FlockerSharedGameData CreateFromInstance(FlockerSharedDataObject instance,
            IBalancingDataProvider<FlockerBalancingData> balancingDataProvider)
        {
            // The instance is assigned first, and its own NameId then selects the matching
            // balancing record from the provider.
            var res = SetInstancedData(instance).SetBalancingData(balancingDataProvider.GetBalancingData(instance.NameId));
            return res;
        }

        #endregion

       /// <summary>
       /// Assigns both parts directly and makes no provider lookup.
       /// </summary>
       public FlockerSharedGameData(FlockerBalancingData balancing, FlockerSharedDataObject data)
        {
            BalancingData = balancing;
            Data = data;
        }

        /// <summary>
        /// Factory method for creation of new instances 
        /// for given nameId
        /// </summary>
        /// <param name="nameId">Identifier of the FlockerClass</param>
        /// <param name="balancingDataProvider">Provider to retrieve BalancingData Objects from</param>
        public FlockerSharedGameData(string nameId, IBalancingDataProvider<FlockerBalancingData> balancingDataProvider)
        {
            // The returned reference is not needed here, because CreateNewInstance fills this
            // object's own fields.
            CreateNewInstance(nameId, balancingDataProvider);
        }

        /// <summary>
        /// Factory method for creation of CardData from instance
        /// </summary>
        /// <param name="instance">CardInstance data to create card data from</param>
        /// <param name="balancingDataProvider">Provider to retrieve BalancingData Objects from</param>
        public FlockerSharedGameData(FlockerSharedDataObject instance, IBalancingDataProvider<FlockerBalancingData> balancingDataProvider)
        {
            // Same pattern as the constructor above, but it keeps the given data object instead of
            // building a new one.
            CreateFromInstance(instance, balancingDataProvider);
        }

        /// <summary>
        /// Maps the generic inventory value onto Data.Value, which SynchFlockersSharedDataDeltas
        /// also overwrites and diffs.
        /// </summary>
        public int ItemValue { get { return Data.Value; } set { Data.Value = value; } }

        public void ResetValue() { Data.Value = 0; }

        public IInventoryItemBalancingData ItemBalancing { get { return BalancingData; } }

        public IInventoryItemSharedDataObject ItemData { get { return Data; } }

        /// <summary>
        /// SynchFlockersSharedDataDeltas passes an int delta, so it reaches this overload and not
        /// the float one below.
        /// </summary>
        public virtual void RaiseItemDataChanged(int changedValue) { } // implememented by client

        public virtual void RaiseItemDataChanged(float delta) { } // implememented by client

        /// <summary>
        /// The shared layer returns neutral defaults here and in the similar virtual members below
        /// (0, empty strings, a scale of 1), and subclasses can override them.
        /// </summary>
        public virtual float ItemMainStat { get { return 0; } }

        public virtual string Name { get { return ""; } }

        public virtual string ItemAssetName { get { return ""; } }

        /// <summary>
        /// Unlike the other asset and name members, this one returns real data taken from the
        /// balancing record.
        /// </summary>
        public virtual string CharacterAssetName { get { return BalancingData.AssetBaseId; } }

        public virtual string ItemLocalizedName { get { return ""; } }

        public virtual string ItemLocalizedDesc { get { return ""; } }

        public virtual string ItemIconAtlasName { get { return ""; } }

        public virtual int Experience { get { return Data.Experience;  } set { Data.Experience = value; } }

        public virtual CharacterSizeType CharacterSize { get { return BalancingData.CharacterSize; }  }

        public virtual float UniformUIScale { get { return 1.0f; } }

        public virtual int Level { get { return Data.Level; } set { Data.Level = value; } }

        /// <summary>
        /// The "0" format gives the plain integer with no padding, so level 7 becomes "7". The
        /// balancing keys below use "00" instead.
        /// </summary>
        public virtual string LevelText { get { return Data.Level.ToString("0"); } }

        public virtual int PrestigeLevel
        {
            get { return Data.PrestigeLevel; }
            set { Data.PrestigeLevel = value; }
        }

        public virtual string PrestigeLevelText { get { return Data.PrestigeLevel.ToString("0"); } }

        public virtual int PrestigeExperience { get { return Data.PrestigeExperience; } set { Data.PrestigeExperience = value; } }

        public virtual int SkillLevel { get { return Data.SkillLevel; } set { Data.SkillLevel = value; } }

        /// <summary>
        /// Scales HealthContribution first by the level modifier and then by the prestige modifier,
        /// both read as percentages. For example, base 200 with a level modifier of 150 gives 300,
        /// and a prestige modifier of 110 then gives 330.
        /// </summary>
        public int GetHealth(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, ILogger logger = null)
        {
            var hp = BalancingData.HealthContribution;
            CombatValueProgressionBalancingData combatValueProgressionBalancingData;

            // The key is the level padded to two digits, so Level 5 looks up "flocker_level_05" in
            // the "FlockerLevel" progression type.
            combatValueProgressionBalancingData = BalancingHelper.GetBalancingDataOfProgressionTypeAndName(combatValueProgressionBalancingDataProvider, "FlockerLevel", "flocker_level_" + Level.ToString("00"), logger);

            // A missing level entry, or a modifier of 0 or less, returns the base value unscaled.
            // In that case the prestige step is skipped as well.
            if (combatValueProgressionBalancingData == null || combatValueProgressionBalancingData.HealthModifier <= 0)
                return hp;

            // The cast truncates at each step, so 101 at 150 percent gives 151, not 151.5.
            hp = (int) (hp*(combatValueProgressionBalancingData.HealthModifier/100.0f));

            // The prestige key works the same way, so PrestigeLevel 0 looks up "prestige_level_00"
            // in the "PrestigeLevel" progression type.
            combatValueProgressionBalancingData = BalancingHelper.GetBalancingDataOfProgressionTypeAndName(combatValueProgressionBalancingDataProvider, "PrestigeLevel", "prestige_level_" + PrestigeLevel.ToString("00"), logger);
            if (combatValueProgressionBalancingData == null || combatValueProgressionBalancingData.HealthModifier <= 0)
                return hp;

            hp = (int) (hp*(combatValueProgressionBalancingData.HealthModifier/100.0f));

            return hp;
        }

        /// <summary>
        /// Uses the same two-stage percentage scaling as GetHealth, but with BaseDamage and
        /// DamageModifier. Being virtual, subclasses can replace the formula, and that also changes
        /// GetFlockerPowerValue.
        /// </summary>
        public virtual int GetDamage(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, ILogger logger = null)
        {
            var damage = BalancingData.BaseDamage;
            CombatValueProgressionBalancingData combatValueProgressionBalancingData;
            combatValueProgressionBalancingData = BalancingHelper.GetBalancingDataOfProgressionTypeAndName(combatValueProgressionBalancingDataProvider, "FlockerLevel", "flocker_level_" + Level.ToString("00"), logger);
            if (combatValueProgressionBalancingData == null || combatValueProgressionBalancingData.DamageModifier <= 0)
                return damage;

            damage = (int) (damage * (combatValueProgressionBalancingData.DamageModifier / 100.0f));

            combatValueProgressionBalancingData = BalancingHelper.GetBalancingDataOfProgressionTypeAndName(combatValueProgressionBalancingDataProvider, "PrestigeLevel", "prestige_level_" + PrestigeLevel.ToString("00"), logger);
            if (combatValueProgressionBalancingData == null || combatValueProgressionBalancingData.DamageModifier <= 0)
                return damage;

            damage = (int)(damage * (combatValueProgressionBalancingData.DamageModifier / 100.0f));

            return damage;
        }

        /// <summary>
        /// These fields are used only by GetFlockerPowerValue. They make it cheap to call
        /// repeatedly, as the sort comparison and GetStrongestFlocker do.
        /// </summary>
        private int m_lastCachedFlockerLevel = -1;
        private int m_lastCachedFlockerPrestigeLevel = -1;
        private float m_lastCachedFlockerPower = 0;

        public virtual float GetFlockerPowerValue(IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues)
        {
            // The cache is keyed on Data.Level and Data.PrestigeLevel, so changes to balancing data,
            // providers or global values do not refresh it until either changes. It starts at
            // -1 so the first call always computes.
            if (m_lastCachedFlockerLevel == Data.Level && m_lastCachedFlockerPrestigeLevel == Data.PrestigeLevel)
            {
                return m_lastCachedFlockerPower;
            }

            // TryGetFloat resets the out value to 0 on a miss, so the defaults of 3 are set again
            // when a key is missing.
            float healthMod = 3;
            float teamMod = 3;

            if (!globalGamePlayValues.TryGetFloat("team_power_hp_modifier", out healthMod)) healthMod = 3;
            if (!globalGamePlayValues.TryGetFloat("team_power_total_modifier", out teamMod)) teamMod = 3;

            // Power is (health / healthMod + damage) * teamMod. For example, health 300, damage 50
            // and both modifiers at 3 give (100 + 50) * 3 = 450. The logger is passed as null, so
            // lookup failures here are not logged.
            m_lastCachedFlockerPower = (((GetHealth(combatValueProgressionBalancingDataProvider, null) / healthMod) +
                               GetDamage(combatValueProgressionBalancingDataProvider, null)) * teamMod);

            // The key is stored only after the value is computed, so the next call with the same
            // level and prestige returns the cached power.
            m_lastCachedFlockerLevel = Data.Level;
            m_lastCachedFlockerPrestigeLevel = Data.PrestigeLevel;

            return m_lastCachedFlockerPower;
        }

        public virtual string ItemLocalizedTooltipDesc(InventorySharedGameData inventory)
        {
            return "";
        }

        public FlockerSharedGameData GetFlockerEvoltion(IInventoryService inventoryService, int branch = 1)
        {
            // The branch is 1-based, so branch 1 picks EvolvableFlockersList[0]. A branch of 0 or
            // less, a null list or a branch beyond the list's count returns null. Otherwise a new
            // item for the target is generated at the current level, with 1 and
            // EquipmentSource.Loot, and the cast yields null if the service returns some other
            // item type.
            return branch > 0 && BalancingData.EvolvableFlockersList != null &&
                   BalancingData.EvolvableFlockersList.Count >= branch
                ? inventoryService.GenerateNewInventoryItemGameData(Data.Level,
                    BalancingData.EvolvableFlockersList[branch - 1], 1,
                    EquipmentSource.Loot) as FlockerSharedGameData
                : null;
        }

        public bool IsFlockerEvolvable(IBalancingDataProvider<EvolutionProgressionBalancingData> evolutionProgressionBalancingDataProvider, ILogger logger)
        {
            EvolutionProgressionBalancingData data = null;
            // True only when evolution targets exist and a progression record exists for the next
            // evolution state (EvolutionState + 1) at the same RarityStars. The record itself is
            // discarded. Because && short-circuits, the provider is not queried when the list is
            // null or empty.
            var res = BalancingData.EvolvableFlockersList != null && BalancingData.EvolvableFlockersList.Count > 0 &&
                      BalancingHelper.TryGetBalancingDataWithEvolutionStateAndRarity(
                          evolutionProgressionBalancingDataProvider,
                          BalancingData.EvolutionState + 1,
                          BalancingData.RarityStars,
                          logger,
                          out data);
            return res;
        }

        public EvolutionProgressionBalancingData GetEvolutionProgression(IBalancingDataProvider<EvolutionProgressionBalancingData> evolutionProgressionBalancingDataProvider, ILogger logger)
        {
            EvolutionProgressionBalancingData res = null;
            // Does the same lookup as IsFlockerEvolvable but skips the target-list check, and
            // returns whatever the helper leaves in res, starting from null.
            BalancingHelper.TryGetBalancingDataWithEvolutionStateAndRarity(
                evolutionProgressionBalancingDataProvider,
                BalancingData.EvolutionState + 1,
                BalancingData.RarityStars,
                logger,
                out res);
            return res;
        }

        public bool HasBranchedEvolution()
        {
            // Expects EvolvableFlockersList to be non-null. A count of two or more targets means
            // the flocker has a choice of evolution branches.
            return BalancingData.EvolvableFlockersList.Count > 1;
        }

        public bool IsFlockerMaxLevel(GlobalGamePlayValues globalGamePlayValues, ILogger logger = null)
        {
            int maxLevel;

            // The cap depends on the current evolution state, so state 2 reads
            // "max_flocker_level_02". A missing key is logged and treated as not at max level.
            if (!globalGamePlayValues.TryGetInt("max_flocker_level_" + BalancingData.EvolutionState.ToString("00"), out maxLevel))
            {
                if (logger != null)
                    logger.Error(GetType(), "Unable to get flocker max level for '" +
                                            string.Concat("max_flocker_level_" +
                                                          BalancingData.EvolutionState.ToString("00")) + "'!");
                return false;
            }

            var res = Level >= maxLevel;

            return res;
        }

        public int GetFlockerMaxLevel(GlobalGamePlayValues globalGamePlayValues, ILogger logger = null)
        {
            // Returns 0 both for missing balancing data and for a missing key, so callers cannot
            // tell those cases apart from a real cap of 0.
            if (BalancingData == null) return 0;
            
            int maxLevel;

            if (!globalGamePlayValues.TryGetInt("max_flocker_level_" + BalancingData.EvolutionState.ToString("00"),
                out maxLevel))
            {
                if (logger != null)
                    logger.Error(GetType(),
                        "Unable to get flocker max level for '" +
                        string.Concat("max_flocker_level_" +
                                      BalancingData.EvolutionState.ToString("00")) + "'!");
                return 0;
            }

            return maxLevel;
        }

        public bool IsSetFlocker(IBalancingDataProvider<FlockerSetBalancingData> flockerSetBalancing)
        {
            // Matching is by substring: a set entry counts if it occurs anywhere inside this
            // flocker's NameId. The first hit returns true.
            var sets = flockerSetBalancing.GetBalancingDataList();

            foreach (var s in sets)
            {
                foreach (var f in s.Flockers)
                {
                    if (BalancingData.NameId.Contains(f))
                        return true;
                }
            }

            return false;
        }

        public static FlockerSharedGameData GetFlockerByUniqueId(InventorySharedGameData inventory, int uniqueID)
        {
            // Scans the flocker bucket in order, skips entries that are not FlockerSharedGameData
            // and returns the first one with the matching UniqueId, or null when none matches.
            foreach (var item in inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = item as FlockerSharedGameData;
                if (flocker == null) continue;

                if (flocker.Data.UniqueId == uniqueID)
                {
                    return flocker;
                }
            }
            return null;
        }

        public Requirement GetEvolutionCost(IBalancingDataProvider<EvolutionProgressionBalancingData> evolutionProgressionProvider, ILogger logger)
        {
            // Not evolvable means there is no cost, so the method returns null rather than an
            // empty requirement.
            if (!IsFlockerEvolvable(evolutionProgressionProvider,logger))
            {
                return null;
            }

            var balancing = GetEvolutionProgression(evolutionProgressionProvider, logger);

            // The currency item is named from the lowercased BirdType, and the amount to pay is
            // the progression record's EvolutionMaterialCost.
            var requirement = new Requirement { NameId = "item_currency_evolution_" + BalancingData.BirdType.ToLower(), RequirementType = RequirementType.PayItem, Value = balancing.EvolutionMaterialCost };

            return requirement;
        }

        public List<Requirement> GetRequiredSupertrainers(IBalancingDataProvider<EvolutionProgressionBalancingData> evolutionProgressionProvider, ILogger logger)
        {
            // Returns null when the flocker is not evolvable. An evolvable flocker with no
            // required supertrainers yields an empty list instead.
            if (!IsFlockerEvolvable(evolutionProgressionProvider,logger))
            {
                return null;
            }

            var lst = new List<Requirement>();

            for (var i = 0; i < BalancingData.RequiredSupertrainers.Count; i++)
            {
                // Each supertrainer becomes a HaveItem requirement for one item named "item_" plus
                // its lowercased name, so it must be owned rather than paid.
                lst.Add(new Requirement { NameId = "item_" + BalancingData.RequiredSupertrainers[i].ToLower(), RequirementType = RequirementType.HaveItem ,Value = 1});
            }

            return lst;
        }

        public void AddExperience(int exp, int maxLevel, IBalancingDataProvider<LevelProgressionBalancingData> levelProgressionBalancingDataProvider, ILogger logger)
        {
            // Experience is added first and then spent on level-ups. For example, at Level 3 with
            // 40 experience, adding 100 gives 140. If level 4 costs 100, that makes Level 4 with
            // 40 left, and the recursive call stops if level 5 costs more than 40.
            Experience += exp;

            // These checks only log, and execution continues past them.
            if (BalancingData == null && logger != null)
                logger.Log(GetType(), "birdClass == null");

            if (levelProgressionBalancingDataProvider == null && logger != null)
                logger.Error(GetType(), "GenericBalancingDataProvider<LevelProgressionBalancingData> balancing == null");

            // The record for Level + 1 in this flocker's ProgressionType gives the experience cost
            // of reaching the next level.
            var selectedProgressionClass = BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                            levelProgressionBalancingDataProvider,
                            BalancingData.ProgressionType,
                            Level + 1,
                            logger);

            // A missing record for the next level ends the climb, and the added experience stays
            // banked.
            if (selectedProgressionClass == null)
                return;

            if (selectedProgressionClass.PointsForLevel > Experience)
                return;


            Level = Level + 1;

            // Reaching maxLevel discards the leftover experience instead of carrying it over.
            if (Level == maxLevel)
            {
                Experience = 0;
            }
            else
            {
                Experience = Experience - selectedProgressionClass.PointsForLevel;
            }

           // Recursing with 0 re-checks whether the leftover experience pays for yet another
           // level. This lets one call climb several levels.
           AddExperience(0, maxLevel, levelProgressionBalancingDataProvider, logger);
        }

        public static void SynchFlockersSharedDataDeltas(InventorySharedGameData inventory, IInventoryService inventoryService, List<FlockerSharedDataObject> flockers)
        {
            // Each incoming data object either updates the inventory flocker with the same
            // UniqueId or, if none exists, is turned into a new inventory item.
            foreach (var flocker in flockers)
            {
                var upd = false;

                foreach (var inventoryItem in inventory.Items[InventoryItemType.Flocker])
                {
                    var item = inventoryItem as FlockerSharedGameData;
                    if (item == null || item.Data.UniqueId != flocker.UniqueId)
                        continue;

                    // The delta is taken before Value is overwritten. For example, a stored Value
                    // of 1 against an incoming Value of 3 gives -2.
                    var delta = item.Data.Value - flocker.Value;

                    item.Data.Level = flocker.Level;
                    // The stored Value is set to 1, while the incoming Value is what goes to
                    // RaiseInventoryChanged below.
                    item.Data.Value = 1;
                    item.Data.IsNew = flocker.IsNew;
                    item.Data.Experience = flocker.Experience;
                    item.Data.IsShinyExp = flocker.IsShinyExp;
                    item.Data.IsShinyGold = flocker.IsShinyGold;
                    item.Data.PrestigeLevel = flocker.PrestigeLevel;
                    item.Data.PrestigeExperience = flocker.PrestigeExperience;
                    item.Data.SkillLevel = flocker.SkillLevel;
                    item.RaiseItemDataChanged(delta);

                    inventory.RaiseInventoryChanged(item.BalancingData.ItemType, item, flocker.Value);

                    upd = true;
                    // Only the first item with a matching UniqueId is updated.
                    break;
                }

                if (upd == false)
                {
                    // If the service returns null or a non-flocker, the incoming flocker is
                    // neither added nor announced.
                    var res = inventoryService.ReinitNewInventoryItemGameData(flocker) as FlockerSharedGameData;
                    if (res != null)
                    {
                        inventory.AddNewItemToInventory(res);
                        inventory.RaiseInventoryChanged(res.BalancingData.ItemType, res, flocker.Value);
                    }
                }
            }
        }

        #region Compare

        public static int CompareByNumberDescending(FlockerSharedGameData birdX,
            FlockerSharedGameData birdY, IRequirementService requirementService,
            IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues)
        {
            // Negates CompareByNumber, so every ordering rule is reversed. A crystal against a
            // non-crystal gives -1 there and 1 here.
            return -1 * CompareByNumber(birdX, birdY, requirementService,
                       combatValueProgressionBalancingDataProvider, globalGamePlayValues);
        }

        public static int CompareByNumber(FlockerSharedGameData birdX,
            FlockerSharedGameData birdY, IRequirementService requirementService,
            IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues)
        {
            // A null sorts before any non-null flocker, and two nulls are equal.
            if (birdX == null)
            {
                if (birdY == null)
                {
                    return 0;
                }
                else
                    return -1;
            }
            else
            {
                if (birdY == null)
                {
                    return 1;
                }
                else
                {
                    // The crystal rule applies only when a requirement service is supplied.
                    // Without one, the comparison starts at power.
                    if (requirementService != null)
                    {
                        // First crystals are sorted
                        var birdXIsCrystal = birdX.IsCrystal(requirementService);
                        var birdYIsCrystal = birdY.IsCrystal(requirementService);

                        if (birdXIsCrystal && !birdYIsCrystal)
                        {
                            return -1;
                        }

                        if (!birdXIsCrystal && birdYIsCrystal)
                        {
                            return 1;
                        }

                        // Two crystals compare equal, with no tie-break by power, rarity or type.
                        if (birdXIsCrystal && birdYIsCrystal)
                        {
                            return 0;
                        }
                    }

                    // Power comes from the cached GetFlockerPowerValue, so the comparison uses
                    // each flocker's cached value for its current level and prestige.
                    var result = birdX.GetFlockerPowerValue(combatValueProgressionBalancingDataProvider, globalGamePlayValues).CompareTo(birdY.GetFlockerPowerValue(combatValueProgressionBalancingDataProvider, globalGamePlayValues));

                    if (result != 0)
                        return result;

                   // Rarity is used only to break power ties.
                   result = birdX.BalancingData.RarityStars.CompareTo(birdY.BalancingData.RarityStars);

                    if (result != 0)
                        return result;

                    // Last tie-break. string.CompareTo uses a culture-sensitive comparison of the
                    // BirdType strings.
                    result = birdX.BalancingData.BirdType.CompareTo(birdY.BalancingData.BirdType);

                    return result;
                }
            }
        }

        #endregion

        public virtual string CharacterLocalizedName
        {
            get { return ""; }
        }

        public bool IsPublic(PlayerSharedGameData player)
        {
            // A null selection list counts as not public. Otherwise this flocker's UniqueId must
            // be in the player's SelectedFlockerList.
            return ((player.SelectedFlockerList != null) && player.SelectedFlockerList.Contains(Data.UniqueId));
        }

        /// <summary>
        /// returns the strongest (most powerful) flocker of the player's inventory
        /// </summary>
        public static FlockerSharedGameData GetStrongestFlocker(InventorySharedGameData inventory,
            IBalancingDataProvider<CombatValueProgressionBalancingData> combatValueProgressionBalancingDataProvider, GlobalGamePlayValues globalGameplayValues)
        {
            FlockerSharedGameData res = null;
            // Starting at 0 with a strict > means a flocker with power 0 or less is never chosen,
            // and on equal power the first one found wins. The method returns null when no flocker
            // has positive power.
            float maxValue = 0;
            float value = 0;

            // The guard checks inventory.Data.Flockers, but the loop below iterates the Items
            // bucket.
            if (inventory == null || inventory.Data.Flockers == null)
                return null;

            foreach (var item in inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = item as FlockerSharedGameData;
                if (flocker == null)
                    continue;

                value = flocker.GetFlockerPowerValue(combatValueProgressionBalancingDataProvider, globalGameplayValues);

                if (value > maxValue)
                {
                    maxValue = value;
                    res = flocker;
                }

            }
            return res;
        }

        public void AddPrestigeExperience(FlockerSharedGameData source, int exp, int maxLevel, IBalancingDataProvider<LevelProgressionBalancingData> levelProgressionBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues, IRequirementService requirementService, ILogger logger)
        {
            if (logger != null)
                logger.Info(GetType() + ".AddPrestigeExperience: Name + : Adding " + exp + " prestige experience");

            if (BalancingData == null && logger != null)
                logger.Log(GetType(), "birdClass == null");

            if (levelProgressionBalancingDataProvider == null && logger != null)
                logger.Error(GetType(),
                    "GenericBalancingDataProvider<LevelProgressionBalancingData> balancing == null");

            // The prestige table is chosen by rarity, so a 4-star flocker reads
            // "ProgressionTypePrestige4" at PrestigeLevel + 1.
            var selectedProgressionClass = BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(
                levelProgressionBalancingDataProvider,
                "ProgressionTypePrestige" + BalancingData.RarityStars,
                PrestigeLevel + 1,
                logger);

            if (selectedProgressionClass == null)
                return;

            // Only as much experience as the current prestige level still needs is taken. For
            // example, with a cost of 100, current 70 and exp 50, the fill is 30 and 20 is carried
            // forward.
            var prestigeExpFilled = Math.Min(exp,selectedProgressionClass.PointsForLevel - PrestigeExperience);
            PrestigeExperience += prestigeExpFilled;
            exp -= prestigeExpFilled;

            // A level that is still not full keeps its progress, and exp is fully used at this
            // point.
            if (selectedProgressionClass.PointsForLevel > PrestigeExperience)
                return;

            PrestigeLevel = PrestigeLevel + 1;
            // Unlike AddExperience, the new prestige level always starts from 0, and only the
            // carried exp can add to it.
            PrestigeExperience = 0;

            // Carried experience goes on only if source may still fuse into this flocker at its
            // new prestige level. Otherwise any leftover exp is dropped.
            if (!CanPrestigeFuse(source, globalGamePlayValues, requirementService))
                return;

            // Reaching maxLevel also drops whatever exp is still left.
            if (PrestigeLevel >= maxLevel)
                return;
            AddPrestigeExperience(source, exp, maxLevel, levelProgressionBalancingDataProvider, globalGamePlayValues,requirementService, logger);
        }

        public bool IsFlockerHighestLevel(GlobalGamePlayValues globalGamePlayValues)
        {
            int lvl;

            // The comparison is against the level cap of the final evolution state, not the
            // current one. For example, a max state of 3 reads "max_flocker_level_03", and either
            // missing key gives false.
            if (!globalGamePlayValues.TryGetInt("max_flocker_evolution_state",
                out lvl))
            {
                return false;
            }

            int level;

            if (!globalGamePlayValues.TryGetInt("max_flocker_level_" + lvl.ToString("00"),
                out level))
            {
                return false;
            }

            return Level >= level;
        }

        public bool IsFlockerMaxPrestigeLevel(GlobalGamePlayValues globalGamePlayValues)
        {
            var maxPrestigeLevel = GetFlockerMaxPrestigeLevel(globalGamePlayValues);
            // A missing "max_prestige_level" key gives a maximum of 0, so every flocker then
            // counts as at max prestige.
            return PrestigeLevel >= maxPrestigeLevel;
        }

        public int GetFlockerMaxPrestigeLevel(GlobalGamePlayValues globalGamePlayValues)
        {
            int maxPrestigeLevel;
            if (!globalGamePlayValues.TryGetInt("max_prestige_level", out maxPrestigeLevel))
            {
                return 0;
            }
            return maxPrestigeLevel;
        }

        public bool IsFlockerPrestigable(GlobalGamePlayValues globalGamePlayValues)
        {
            // Checks the flocker's current prestige level. The overload below lets CanPrestigeFuse
            // ask about any level.
            return IsFlockerPrestigable(PrestigeLevel,globalGamePlayValues);
        }

        public bool IsFlockerPrestigable(int prestigeLevel,GlobalGamePlayValues globalGamePlayValues)
        {
            // All three conditions must hold: the level is below the prestige cap, the flocker is
            // at the highest level of the final evolution state, and its rarity meets the minimum.
            if (prestigeLevel >= GetFlockerMaxPrestigeLevel(globalGamePlayValues)) return false;
            if (!IsFlockerHighestLevel(globalGamePlayValues)) return false;

            int minRarity;
            if (!globalGamePlayValues.TryGetInt("minimum_rarity_for_prestige", out minRarity))
            {
                // A missing minimum-rarity key sets it to 0, so rarity does not restrict prestige
                // in that case.
                minRarity = 0;
            }
            return BalancingData.RarityStars >= minRarity;
        }

        public List<Requirement> GetPrestigeFuseRequirements(GlobalGamePlayValues globalGamePlayValues)
        {
            return GetPrestigeFuseRequirements(PrestigeLevel,globalGamePlayValues);
        }

        public List<Requirement> GetPrestigeFuseRequirements(int prestigeLevel, GlobalGamePlayValues globalGamePlayValues)
        {
            if (!IsFlockerPrestigable(prestigeLevel, globalGamePlayValues))
                return null;

            List<Requirement> requirements = null;

            // Requirements are stored per target level, so prestigeLevel 0 reads
            // "prestige_requirements_level1".
            if (!globalGamePlayValues.TryGetRequirements("prestige_requirements_level" + (prestigeLevel+1).ToString("0"), out requirements))
            {
                return null;
            }

            var result = new List<Requirement>(requirements);

            // Placeholder requirements are filled in with this flocker's own name, rarity or
            // color, so that a source flocker can later be checked against them.
            foreach (var requirement in result)
            {
                switch (requirement.RequirementType)
                {
                    case RequirementType.HasFlockerName:
                        requirement.NameId = BalancingData.NameId;
                        break;

                   case RequirementType.HasMinimumRarity:
                        requirement.Value = BalancingData.RarityStars;
                        break;

                    case RequirementType.HasFlockerColor:
                        requirement.NameId = BalancingData.BirdType;
                        break;

                    case RequirementType.ContainsFlockerName:
                        // Takes the part of NameId before the first "_e". A NameId without "_e" is
                        // used whole.
                        var names = BalancingData.NameId.Split(new[] { "_e" }, StringSplitOptions.None);
                        if (names.Length <= 0) break;
                        requirement.NameId = names[0];
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// Checks if the flocker is a crystal according to its flocker skill
        /// </summary>
        public bool IsCrystal(IRequirementService requirementService)
        {
            // Builds a single HaveLeaderSkillParameter requirement for "CrystalType" and lets the
            // requirement service test it against this flocker.
            var requirement = new List<Requirement> { new Requirement() };
            requirement[0].RequirementType = RequirementType.HaveLeaderSkillParameter;
            requirement[0].NameId = "CrystalType";
            return requirementService.CheckGenericRequirements(this, requirement);
        }

        /// <summary>
        /// Checks if the flocker is a crystal of certain type according to its combat skill
        /// </summary>
        /// <param name="type">crystal type to check for</param>
        /// <param name="combatSkillBalancingDataProvider">Provider to retrieve combat skill balancing data from</param>
        public bool IsCrystalOfType(string type, IBalancingDataProvider<CombatSkillBalancingData> combatSkillBalancingDataProvider)
        {
            // A missing balancing record, an empty leader skill or an unknown skill returns false
            // rather than throwing.
            if (BalancingData == null || string.IsNullOrEmpty(BalancingData.CombatLeaderSkill))
                return false;

            var combatSkillBalancingData = combatSkillBalancingDataProvider.GetBalancingData(BalancingData.CombatLeaderSkill);
            if (combatSkillBalancingData == null)
                return false;
            
            // Both the key and the value are lowercased, so the match ignores case. The first
            // parameter named "crystaltype" with the wanted value returns true.
            type = type.ToLower();

            foreach (var pair in combatSkillBalancingData.Parameters)
            {
                if (!pair.Key.ToLower().Equals("crystaltype") || !pair.Value.ToLower().Equals(type))
                    continue;

                return true;
            }
            return false;
        }

        public bool IsShiny(ShinyType shinyType)
        {
            // Missing data counts as not shiny for every shinyType, including None.
            if (Data == null)
                return false;

            switch (shinyType)
            {
                case ShinyType.Any:
                    return Data.IsShinyExp || Data.IsShinyGold;
                case ShinyType.Gold:
                    return Data.IsShinyGold;
                case ShinyType.Xp:
                    return Data.IsShinyExp;
                    case ShinyType.None:
                    // None means neither shiny flag is set.
                    return !Data.IsShinyExp && !Data.IsShinyGold;
            }

            // Only reached for shinyType values outside the four handled cases.
            throw new ArgumentOutOfRangeException("shinyType");
        }

        public bool CanPrestigeFuse(FlockerSharedGameData source, GlobalGamePlayValues globalGamePlayValues, IRequirementService requirementService)
        {
            // Uses this flocker's current prestige level. AddPrestigeExperience calls it right
            // after raising that level.
            return CanPrestigeFuse(PrestigeLevel,source,globalGamePlayValues,requirementService);
        }

        public bool CanPrestigeFuse(int prestigeLevel, FlockerSharedGameData source, GlobalGamePlayValues globalGamePlayValues, IRequirementService requirementService)
        {
            // this is the target. The requirements come from the target's prestige level and are
            // filled with the target's values, and null means the target cannot be prestiged
            // further.
            var requirements = GetPrestigeFuseRequirements(prestigeLevel,globalGamePlayValues);

            if (requirements == null) return false;

            // any crystal is OK
            if (source.IsCrystal(requirementService))
            {
                return true;
            }

            // The source is tested against requirements filled with the target's name, rarity or
            // color.
            return requirementService.CheckGenericRequirements(source, requirements);
        }

        public bool HasMaximumSkillLevel(GlobalGamePlayValues globalGamePlayValues)
        {
            var maxSkillLevel = 1;

            // A missing "flocker_skill_level_maximum" key means the skill level is treated as not
            // at maximum.
            if (!globalGamePlayValues.TryGetInt("flocker_skill_level_maximum",
                out maxSkillLevel))
            {
                return false;
            }

            return SkillLevel >= maxSkillLevel;
        }

        public FlockerFuseValuesBalancingData GetFuseValues(IBalancingDataProvider<FlockerFuseValuesBalancingData>  m_flockerFuseValuesBalancingDataProvider)
        {
            if (m_flockerFuseValuesBalancingDataProvider == null)
            {
                return null;
            }

            var fuseType = BalancingData.FuseValueType;
            var fuseLevel = Data.Level;

            // A flocker with 4 or more stars and some prestige switches to the prestige fuse
            // table, indexed by prestige level. For example, FuseValueType "Basic" with
            // PrestigeLevel 2 reads "BasicPrestige" at level 2. Any other flocker is indexed by
            // its normal Level.
            if (BalancingData.RarityStars >= 4 && Data.PrestigeLevel > 0)
            {
                fuseType += "Prestige";
                fuseLevel = Data.PrestigeLevel;
            }

            return BalancingHelper.GetBalancingDataWithFuseTypeAndLevel(m_flockerFuseValuesBalancingDataProvider, fuseType, fuseLevel);
        }

        public EquipmentSource EquipmentSource
        {
            get { return _equipmentSource; }
            set { _equipmentSource = value; }
        }
    }
}
