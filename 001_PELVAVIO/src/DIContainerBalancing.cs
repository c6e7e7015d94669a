/*
 * Holds the client's balancing in static state and hands out typed views of it. Init records the
 * asset provider and asset names, builds a BalancingDataService through LoadBalancing and stores
 * it through the Balancing setter. It then runs the caller's callback and then the static event.
 * LoadBalancing decodes each named text asset into a container, merges every usable one into a
 * single service and finishes with AddInventoryItems. The provider properties, the ClientConfig
 * lookup and the global values all reach the data through Balancing. If any of them is read before
 * Init, it loads from a null provider and gets an empty service passed through AddInventoryItems.
 */
using System;
using System.Collections.Generic;
using Chimera.AssetManagement;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.Interfaces;
using Chimera.Library.Components.Models;
using Bellanor.AssetManagement;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using ProtoBuf.Meta;

/// <summary>
/// The client's balancing: one provider per balancing type, all taken from Balancing. Init fills
/// Balancing from the serialized balancing containers of an asset provider (each a
/// SerializedBalancingDataContainer read with GetBalancingDataSerializer) and then raises
/// OnBalancingDataInitialized. Setting Balancing to null makes the next access load it again from
/// the asset provider last given to Init.
/// </summary>
public class DIContainerBalancing
{
	/// <summary>
	/// Asset names in a provider that hold balancing containers contain this (compared lower-case).
	/// </summary>
	public const string BalancingAssetNamePart = "balancingdata";

	/// <summary>
	/// Raised by Init on every call, after Init's own onInitialized callback. The lazy reload in
	/// the Balancing getter does not raise it, so listeners miss a balancing loaded that way.
	/// </summary>
	public static event Action OnBalancingDataInitialized;

	/// <summary>
	/// The source Init remembers for reloads. It is null until Init runs, and a lazy load before
	/// then logs an error and yields an empty service.
	/// </summary>
	private static GenericAssetProvider m_balancingAssetProvider;
	/// <summary>
	/// The asset names Init remembers. Null means the next load scans the provider's used assets
	/// for BalancingAssetNamePart instead of using a fixed list.
	/// </summary>
	private static List<string> m_balancingAssetNames;

	private static IBalancingDataService m_balancing;

	public static IBalancingDataService Balancing
	{
		get
		{
			// A lazy load uses the remembered provider and names. It always uses the default
			// serializer and DIContainer.Logger, whatever Init was given, and raises no event.
			if (m_balancing == null)
			{
				m_balancing = LoadBalancing(m_balancingAssetProvider, m_balancingAssetNames, GetBalancingDataSerializer(), DIContainer.Logger);
			}
			return m_balancing;
		}
		set
		{
			// ClientConfig is not cleared here; it keeps the record picked from the earlier
			// balancing until InitializeClientConfigBalancing runs again.
			m_balancing = value;
			// Values parsed from the old balancing are dropped with it.
			m_globalGamePlayValues = null;
		}
	}

	/// <summary>
	/// Built once, on first request, and then shared by every load and by callers outside this
	/// class.
	/// </summary>
	private static ISerializer m_balancingDataSerializer;

	public static ISerializer GetBalancingDataSerializer()
	{
		if (m_balancingDataSerializer == null)
		{
			// Reads with the precompiled protobuf-net type model held in
			// DIContainer.TNTSerializerModel. Its own log and error output goes to DebugLog under
			// this class's tag.
			m_balancingDataSerializer = new BinarySerializerProtoBufPrecompiledImpl((TypeModel)DIContainer.TNTSerializerModel)
			{
				Log = str => DebugLog.Log(typeof(DIContainerBalancing), str),
				LogError = str => DebugLog.Error(typeof(DIContainerBalancing), str)
			};
		}
		return m_balancingDataSerializer;
	}

	/// <summary>
	/// Loads the balancing from the asset provider and raises OnBalancingDataInitialized. Null
	/// arguments take the defaults: every asset of the provider whose name contains
	/// BalancingAssetNamePart, GetBalancingDataSerializer and DIContainer.Logger.
	/// </summary>
	public static void Init(GenericAssetProvider assetProvider, List<string> balancingAssetNames, ISerializer serializer, ILogger logger, Action onInitialized)
	{
		// Stored before loading, so a later Balancing = null reloads from the same source. A null
		// name list is kept as null and means a fresh scan on each load.
		m_balancingAssetProvider = assetProvider;
		m_balancingAssetNames = balancingAssetNames;

		// Goes through the setter, so the cached global values are dropped as well. A null
		// serializer or logger falls back to the shared default, for this load only.
		Balancing = LoadBalancing(assetProvider, balancingAssetNames, serializer ?? GetBalancingDataSerializer(), logger ?? DIContainer.Logger);

		// Both notifications run synchronously after the load. Assets that are missing or are not
		// containers are logged and skipped, so the notifications also run when nothing usable was
		// loaded.
		if (onInitialized != null)
		{
			onInitialized();
		}
		if (OnBalancingDataInitialized != null)
		{
			OnBalancingDataInitialized();
		}
	}

	private static IBalancingDataService LoadBalancing(GenericAssetProvider assetProvider, List<string> balancingAssetNames, ISerializer serializer, ILogger logger)
	{
		var balancing = new BalancingDataService();
		// Without a provider the result is still a service: the empty one, passed through
		// AddInventoryItems. The error is logged rather than thrown.
		if (assetProvider == null)
		{
			logger.Error(typeof(DIContainerBalancing), "No asset provider to load the balancing from");
			return balancing.AddInventoryItems();
		}

		List<string> assetNames = balancingAssetNames;
		// Discovery mode. Contains is ordinal and case-sensitive, so a key such as
		// ui_balancingdata_main matches, while a key holding the part in mixed case does not.
		if (assetNames == null)
		{
			assetNames = new List<string>();
			foreach (string key in assetProvider.m_UsedAssets.Keys)
			{
				if (key.Contains(BalancingAssetNamePart))
				{
					assetNames.Add(key);
				}
			}
			// The ordinal sort fixes the order in which containers are merged, whatever order the
			// dictionary enumerates in. For example, Z_balancingdata sorts before a_balancingdata
			// because upper-case letters have lower code points. A list given by the caller is
			// used in the order it was given.
			assetNames.Sort(StringComparer.Ordinal);
		}

		foreach (string assetName in assetNames)
		{
			UnityTextObject textObject = assetProvider.GetUnityTextObject(assetName);
			// A missing or empty asset is logged and skipped; the other assets still load.
			if (textObject == null || textObject.Data == null)
			{
				logger.Error(typeof(DIContainerBalancing), "Balancing asset not found: " + assetName);
				continue;
			}

			SerializedBalancingDataContainer container = serializer.DeserializeFromBytes<SerializedBalancingDataContainer>(textObject.Data);
			// Bytes that decode to no container, or to one without AllBalancingData, are logged as
			// not a balancing container and skipped.
			if (container == null || container.AllBalancingData == null)
			{
				logger.Error(typeof(DIContainerBalancing), "Not a balancing container: " + assetName);
				continue;
			}

			// Every usable container is merged into the same service, in the order of assetNames,
			// and the serializer is passed along with it.
			balancing.SetBalancingDataFromContainer(container, serializer);
			// The log line records each asset's container version and how many balancing types it
			// carried.
			logger.Log(typeof(DIContainerBalancing), "Balancing " + assetName + " (" + container.Version + "): " + container.AllBalancingData.Count + " types");
		}
		// AddInventoryItems runs once, after all containers, and its result is what callers
		// receive.
		return balancing.AddInventoryItems();
	}

	/// <summary>
	/// Set only by InitializeClientConfigBalancing. It is null before that runs, and after a run
	/// that finds no match.
	/// </summary>
	private static ClientConfigBalancingData m_clientConfig;

	/// <summary>
	/// The client configuration chosen by InitializeClientConfigBalancing; null before.
	/// </summary>
	public static ClientConfigBalancingData ClientConfig
	{
		get { return m_clientConfig; }
	}

	/// <summary>
	/// Picks the client configuration for this client id, distribution channel and build type.
	/// </summary>
	public static void InitializeClientConfigBalancing(string clientId, string distributionChannel, BuildType buildType)
	{
		ClientConfigBalancingData clientConfig = null;
		// Reading Balancing here may trigger a lazy load. The list is scanned in its own order,
		// and the first record whose HatchServerId, DistributionPlattform and ClientBuildType all
		// equal the arguments wins. Strings are compared with ordinal equality, so later
		// duplicates are ignored.
		foreach (ClientConfigBalancingData config in Balancing.GetBalancingDataProvider<ClientConfigBalancingData>().GetBalancingDataList())
		{
			if (config.HatchServerId == clientId && config.DistributionPlattform == distributionChannel && config.ClientBuildType == buildType)
			{
				clientConfig = config;
				break;
			}
		}

		if (clientConfig == null)
		{
			DebugLog.Error(typeof(DIContainerBalancing), "No client config for " + clientId + " / " + distributionChannel + " / " + buildType);
		}
		// Always overwrites: a run with no match leaves ClientConfig null even if an earlier call
		// had found one.
		m_clientConfig = clientConfig;
	}

	/// <summary>
	/// Cache parsed from the current Balancing; the Balancing setter resets it to null.
	/// </summary>
	private static GlobalGamePlayValues m_globalGamePlayValues;

	/// <summary>
	/// The typed global values, parsed once from the GlobalBalancingData records.
	/// </summary>
	public static GlobalGamePlayValues GlobalGamePlayValuesProvider
	{
		get
		{
			if (m_globalGamePlayValues == null)
			{
				// Parsed from every GlobalBalancingData record on the first access after each
				// Balancing change. Later reads reuse the same object.
				m_globalGamePlayValues = new GlobalGamePlayValues().AddAndParseAllValues(GlobalBalancingDataProvider.GetBalancingDataList());
			}
			return m_globalGamePlayValues;
		}
	}

	/// <summary>
	/// Each provider property asks Balancing again on every read. It therefore sees a replaced
	/// service, and it may trigger the lazy load when Balancing is null.
	/// </summary>
	public static IBalancingDataProvider<AdventureMissionBalancingData> AdventureMissionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<AdventureMissionBalancingData>(); }
	}

	public static IBalancingDataProvider<AdventureMissionProgressionBalancingData> AdventureMissionProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<AdventureMissionProgressionBalancingData>(); }
	}

	public static IBalancingDataProvider<ArenaPropBalancingData> ArenaPropBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ArenaPropBalancingData>(); }
	}

	public static IBalancingDataProvider<AttackEffectBalancingData> AttackEffectBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<AttackEffectBalancingData>(); }
	}

	public static IBalancingDataProvider<BasicItemBalancingData> BasicItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<BasicItemBalancingData>(); }
	}

	public static IBalancingDataProvider<BoosterEventSetupBalancingData> BoosterEventSetupBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<BoosterEventSetupBalancingData>(); }
	}

	public static IBalancingDataProvider<CampaignBalancingData> CampaignBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<CampaignBalancingData>(); }
	}

	public static IBalancingDataProvider<CombatBackgroundBalancingData> CombatBackgroundBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<CombatBackgroundBalancingData>(); }
	}

	public static IBalancingDataProvider<CombatSkillBalancingData> CombatSkillBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<CombatSkillBalancingData>(); }
	}

	public static IBalancingDataProvider<CombatTemplateBalancing> CombatTemplateBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<CombatTemplateBalancing>(); }
	}

	public static IBalancingDataProvider<CombatValueProgressionBalancingData> CombatValueProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<CombatValueProgressionBalancingData>(); }
	}

	public static IBalancingDataProvider<ComboDamageBonusBalancingData> ComboDamageBonusBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ComboDamageBonusBalancingData>(); }
	}

	public static IBalancingDataProvider<ContainerItemBalancingData> ContainerItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ContainerItemBalancingData>(); }
	}

	public static IBalancingDataProvider<DialogSequenceBalancingData> DialogSequenceBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<DialogSequenceBalancingData>(); }
	}

	public static IBalancingDataProvider<EventBalancingData> EventBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<EventBalancingData>(); }
	}

	public static IBalancingDataProvider<EventSetupBalancingData> EventSetupBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<EventSetupBalancingData>(); }
	}

	public static IBalancingDataProvider<EvolutionProgressionBalancingData> EvolutionProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<EvolutionProgressionBalancingData>(); }
	}

	public static IBalancingDataProvider<FlockerBalancingData> FlockerBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<FlockerBalancingData>(); }
	}

	public static IBalancingDataProvider<FlockerFuseValuesBalancingData> FlockerFuseValuesBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<FlockerFuseValuesBalancingData>(); }
	}

	public static IBalancingDataProvider<FlockerPartItemBalancingData> FlockerPartItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>(); }
	}

	public static IBalancingDataProvider<FlockerSetBalancingData> FlockerSetBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<FlockerSetBalancingData>(); }
	}

	public static IBalancingDataProvider<GenericLevelProgressionBalancingData> GenericLevelProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(); }
	}

	/// <summary>
	/// Source of the records that GlobalGamePlayValuesProvider parses into typed values.
	/// </summary>
	public static IBalancingDataProvider<GlobalBalancingData> GlobalBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<GlobalBalancingData>(); }
	}

	public static IBalancingDataProvider<HintBalancingData> HintBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<HintBalancingData>(); }
	}

	public static IBalancingDataProvider<InventoryBalancingData> InventoryBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<InventoryBalancingData>(); }
	}

	/// <summary>
	/// Keyed by the interface IInventoryItemBalancingData rather than by a concrete record type;
	/// the balancing service decides what it holds.
	/// </summary>
	public static IBalancingDataProvider<IInventoryItemBalancingData> InventoryItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(); }
	}

	public static IBalancingDataProvider<LeagueBalancingData> LeagueBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<LeagueBalancingData>(); }
	}

	public static IBalancingDataProvider<LeagueScheduleBalancingData> LeagueScheduleBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<LeagueScheduleBalancingData>(); }
	}

	public static IBalancingDataProvider<LeagueSetupBalancingData> LeagueSetupBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<LeagueSetupBalancingData>(); }
	}

	public static IBalancingDataProvider<LevelProgressionBalancingData> LevelProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<LevelProgressionBalancingData>(); }
	}

	public static IBalancingDataProvider<LootBalancingData> LootBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<LootBalancingData>(); }
	}

	public static IBalancingDataProvider<MapAnimationBalancingData> MapAnimationBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<MapAnimationBalancingData>(); }
	}

	/// <summary>
	/// The property name and the record type differ here: this provider yields
	/// MailboxMessageBalancingData.
	/// </summary>
	public static IBalancingDataProvider<MailboxMessageBalancingData> MessageBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<MailboxMessageBalancingData>(); }
	}

	public static IBalancingDataProvider<MovementBehaviourBalancingData> MovementBehaviourBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<MovementBehaviourBalancingData>(); }
	}

	public static IBalancingDataProvider<NonStackableItemBalancingData> NonStackableItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<NonStackableItemBalancingData>(); }
	}

	public static IBalancingDataProvider<NpcItemBalancingData> NpcItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<NpcItemBalancingData>(); }
	}

	public static IBalancingDataProvider<OfferBalancingData> OfferBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<OfferBalancingData>(); }
	}

	public static IBalancingDataProvider<PerkBalancingData> PerkBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<PerkBalancingData>(); }
	}

	public static IBalancingDataProvider<PigAttackExecutionBalancingData> PigAttackExecutionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<PigAttackExecutionBalancingData>(); }
	}

	public static IBalancingDataProvider<PigBalancingData> PigBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<PigBalancingData>(); }
	}

	public static IBalancingDataProvider<PigProgressionBalancingData> PigProgressionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<PigProgressionBalancingData>(); }
	}

	public static IBalancingDataProvider<QuestBalancingData> QuestBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<QuestBalancingData>(); }
	}

	public static IBalancingDataProvider<QuestItemBalancingData> QuestItemBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<QuestItemBalancingData>(); }
	}

	public static IBalancingDataProvider<QuestLogBalancingData> QuestLogBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<QuestLogBalancingData>(); }
	}

	public static IBalancingDataProvider<RegionBalancingData> RegionBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<RegionBalancingData>(); }
	}

	public static IBalancingDataProvider<ScoutTargetBalancingData> ScoutTargetBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ScoutTargetBalancingData>(); }
	}

	public static IBalancingDataProvider<ScoutTargetHotspotBalancingData> ScoutTargetHotspotBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ScoutTargetHotspotBalancingData>(); }
	}

	public static IBalancingDataProvider<ShopBalancingData> ShopBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ShopBalancingData>(); }
	}

	public static IBalancingDataProvider<SocialEnvironmentBalancingData> SocialEnvironmentBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<SocialEnvironmentBalancingData>(); }
	}

	public static IBalancingDataProvider<TaskBalancingData> TaskBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<TaskBalancingData>(); }
	}

	public static IBalancingDataProvider<ThirdPartyBalancingData> ThirdPartyBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<ThirdPartyBalancingData>(); }
	}

	public static IBalancingDataProvider<TimerBalancingData> TimerBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<TimerBalancingData>(); }
	}

	public static IBalancingDataProvider<TutorialStepBalancingData> TutorialStepBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<TutorialStepBalancingData>(); }
	}

	/// <summary>
	/// A new balancing type takes one more property of this form; nothing else in this class needs
	/// to change.
	/// </summary>
	public static IBalancingDataProvider<WaveCombatMapBalancing> WaveCombatMapBalancingDataProvider
	{
		get { return Balancing.GetBalancingDataProvider<WaveCombatMapBalancing>(); }
	}
}
