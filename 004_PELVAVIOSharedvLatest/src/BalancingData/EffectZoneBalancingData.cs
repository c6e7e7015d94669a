/*
 * Stores the settings of one effect zone as a protobuf contract: asset id, duration, trigger list,
 * two ignore flags, and two string-to-float parameter tables, one for the zone and one for its
 * effects. All state lives in plain backing fields with no checks, so any value, including a
 * negative duration or a null collection passed to a setter, is kept as given.
 */
using Chimera.Library.Components.Interfaces;
using ProtoBuf;
using System.Collections.Generic;

namespace PELVAVIO.Shared.vLatest.BalancingData
{
	[ProtoContract]
	public class EffectZoneBalancingData : IBalancingData
	{
		private string m_nameId;

		private string m_assetId;

		private int m_zoneDuration;

		/// <summary>
		/// The three collections start empty rather than null on construction, while the ignore
		/// flags default to false and the duration to 0.
		/// </summary>
		private List<EffectZoneTriggers> m_zoneTriggers = new List<EffectZoneTriggers>();

		private bool m_ignoreFlockers;

		private bool m_ignorePigs;

		/// <summary>
		/// Parameters are keyed by name, so each key appears once; reading an absent key through
		/// the indexer throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, float> m_zoneParameters = new Dictionary<string, float>();

		private List<string> m_effects = new List<string>();

		private Dictionary<string, float> m_effectParameters = new Dictionary<string, float>();

		[ProtoMember(1)]
		public string NameId
		{
			get
			{
				return m_nameId;
			}
			set
			{
				m_nameId = value;
			}
		}

		[ProtoMember(2)]
		public string AssetId
		{
			get
			{
				return m_assetId;
			}
			set
			{
				m_assetId = value;
			}
		}

		[ProtoMember(3)]
		public int ZoneDuration
		{
			get
			{
				return m_zoneDuration;
			}
			set
			{
				m_zoneDuration = value;
			}
		}

		[ProtoMember(4)]
		public List<EffectZoneTriggers> ZoneTriggers
		{
			get
			{
				return m_zoneTriggers;
			}
			set
			{
				m_zoneTriggers = value;
			}
		}

		[ProtoMember(5)]
		public bool IgnoreFlockers
		{
			get
			{
				return m_ignoreFlockers;
			}
			set
			{
				m_ignoreFlockers = value;
			}
		}

		[ProtoMember(6)]
		public bool IgnorePigs
		{
			get
			{
				return m_ignorePigs;
			}
			set
			{
				m_ignorePigs = value;
			}
		}

		[ProtoMember(7)]
		public Dictionary<string, float> ZoneParameters
		{
			get
			{
				return m_zoneParameters;
			}
			set
			{
				m_zoneParameters = value;
			}
		}

		[ProtoMember(8)]
		public List<string> Effects
		{
			get
			{
				return m_effects;
			}
			set
			{
				m_effects = value;
			}
		}

		[ProtoMember(9)]
		public Dictionary<string, float> EffectParameters
		{
			get
			{
				return m_effectParameters;
			}
			set
			{
				m_effectParameters = value;
			}
		}
	}
}
