/*
 * Turns GlobalBalancingData records, whose values arrive as strings tagged with a
 * GlobalGamePlayValuesType, into typed lookups. AddAndParseValue routes each record to a parser
 * that fills one dictionary per value kind, and the TryGet methods read them back by key. Within
 * each kind the first value stored for a key wins and later ones are ignored; unparseable integer
 * and float values are not stored at all. The same key may exist in several kinds at once, because
 * each kind has its own dictionary.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.Logic
{
	public class GlobalGamePlayValues
	{
		// Item and value keys the server rules read; the client reads the same keys by name.
		public const string ITEM_RENAME_TOKEN = "item_rename_token";
		public const string ITEM_DAILY_RENAME_AVAILABLE = "item_daily_rename_available";
		public const string SERVER_PARAMETERS_RENAME_COST = "profile_change_name_cost";
		// Combat movement values the client reads.
		public const string MAX_PUSH_SPEED = "MaxPushSpeed";
		public const string COLLISION_SPEED_REDUCTION = "CollisionSpeedReduction";
		public const string MAX_ACTIVE_SPEED = "MaxActiveSpeed";

		/// <summary>
		/// One dictionary per value kind; they start empty and are only ever added to.
		/// </summary>
		private Dictionary<string, string> m_stringDic = new Dictionary<string, string>();
		private Dictionary<string, int> m_intDic = new Dictionary<string, int>();
		private Dictionary<string, List<int>> m_intListDic = new Dictionary<string, List<int>>();
		private Dictionary<string, List<string>> m_stringListDic = new Dictionary<string, List<string>>();
		private Dictionary<string, List<Requirement>> m_requirementDic = new Dictionary<string, List<Requirement>>();
		private Dictionary<string, List<LootDropTable>> m_lootTableDic = new Dictionary<string, List<LootDropTable>>();
		private Dictionary<string, float> m_floatDic = new Dictionary<string, float>();
		private Dictionary<string, List<float>> m_floatListDic = new Dictionary<string, List<float>>();
		private Dictionary<string, Dictionary<int, int>> m_intDicDic = new Dictionary<string, Dictionary<int, int>>();

		/// <summary>
		/// Parses the records in list order and returns this, so the call can be chained after
		/// construction.
		/// </summary>
		public GlobalGamePlayValues AddAndParseAllValues(List<GlobalBalancingData> balancingDatas)
		{
			foreach (GlobalBalancingData data in balancingDatas)
			{
				AddAndParseValue(data.NameId, data.Value, data.Type);
			}
			return this;
		}

		public void AddAndParseValue(string key, string value, GlobalGamePlayValuesType valueType)
		{
			switch (valueType)
			{
				case GlobalGamePlayValuesType.Integer:
					AddInteger(key, value);
					break;
				case GlobalGamePlayValuesType.Float:
					AddFloat(key, value);
					break;
				case GlobalGamePlayValuesType.FloatList:
					AddFloatList(key, value);
					break;
				case GlobalGamePlayValuesType.String:
					AddString(key, value);
					break;
				case GlobalGamePlayValuesType.StringList:
					AddStringList(key, value);
					break;
				case GlobalGamePlayValuesType.RequirementList:
					AddRequirements(key, value);
					break;
				case GlobalGamePlayValuesType.LootTable:
					AddLootTable(key, value);
					break;
				case GlobalGamePlayValuesType.IntList:
					AddIntList(key, value);
					break;
				case GlobalGamePlayValuesType.IntDictionary:
					AddInDictionary(key, value);
					break;
				default:
					// A type with no parser throws instead of silently dropping the value.
					throw new System.ArgumentOutOfRangeException("valueType");
			}
		}

		private void AddFloatList(string key, string value)
		{
			if (m_floatListDic.ContainsKey(key))
				return;

			// Entries are separated by ';' and empty pieces are dropped. float.TryParse here uses
			// the current culture, and pieces that fail are skipped, so "1.5;x;2" gives [1.5, 2]
			// under a culture with '.' decimals.
			string[] splitted = value.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			List<float> list = new List<float>();
			foreach (string s in splitted)
			{
				float i = 0;
				if (float.TryParse(s, out i))
				{
					list.Add(i);
				}
			}
			m_floatListDic.Add(key, list);
		}

		private void AddInDictionary(string key, string value)
		{
			if (m_intDicDic.ContainsKey(key))
				return;

			// Pairs are written "a,b" and separated by ';', so "1,10;2,20" gives {1:10, 2:20}. A
			// pair whose parts fail to parse is skipped, and a repeated first number makes
			// Dictionary.Add throw.
			string[] splitted = value.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			Dictionary<int, int> iDic = new Dictionary<int, int>();
			foreach (string s in splitted)
			{
				int i = 0;
				int j = 0;
				string[] values = s.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
				if (int.TryParse(values[0], out i) && int.TryParse(values[1], out j))
				{
					iDic.Add(i, j);
				}
			}
			m_intDicDic.Add(key, iDic);
		}

		private void AddIntList(string key, string value)
		{
			if (m_intListDic.ContainsKey(key))
				return;

			// Uses the same split as the float list; pieces that are not integers are skipped.
			string[] splitted = value.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			List<int> list = new List<int>();
			foreach (string s in splitted)
			{
				int i = 0;
				if (int.TryParse(s, out i))
				{
					list.Add(i);
				}
			}
			m_intListDic.Add(key, list);
		}
		
		private void AddLootTable(string key, string value)
		{
			if (m_lootTableDic.ContainsKey(key))
				return;

			// Parsing is delegated to LootDropSerializerHelper, and its result is stored as
			// returned.
			List<LootDropTable> lootTable = LootDropSerializerHelper.DeserializeLootTableEntriesFromString(value);

			m_lootTableDic.Add(key, lootTable);
		}

		private void AddRequirements(string key, string value)
		{
			if (m_requirementDic.ContainsKey(key))
				return;

			// Parsing is delegated to RequirementSerializerHelper, and its result is stored as
			// returned.
			List<Requirement> requirements = RequirementSerializerHelper.DeserializeRequirementsFromString(value);

			m_requirementDic.Add(key, requirements);
		}

		private void AddString(string key, string value)
		{
			if (!m_stringDic.ContainsKey(key))
				m_stringDic.Add(key, value);
		}

		private void AddStringList(string key, string value)
		{
			if (m_stringListDic.ContainsKey(key))
				return;

			// Each piece is trimmed, so "a; b ;c" gives [a, b, c].
			string[] splitted = value.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			List<string> list = new List<string>();
			foreach (string s in splitted)
			{
				list.Add(s.Trim());
			}
			m_stringListDic.Add(key, list);
		}

		private void AddFloat(string key, string value)
		{
			float result = 0;
			// A value that fails to parse is not stored, so TryGetFloat later reports false for
			// that key.
			if (!float.TryParse(value, out result))
				return;

			if (!m_floatDic.ContainsKey(key))
				m_floatDic.Add(key, result);
		}

		private void AddInteger(string key, string value)
		{
			int result = 0;
			// Any value containing '.' is rejected before parsing, so "3.0" is not stored as 3.
			if (value.Contains(".") || !int.TryParse(value, out result))
				return;

			if (!m_intDic.ContainsKey(key))
				m_intDic.Add(key, result);
		}

		/// <summary>
		/// The TryGet methods all follow one pattern: they return true and the stored value when
		/// the key is in that kind's dictionary, and otherwise false with value set to its default
		/// (null for lists and dictionaries).
		/// </summary>
		public bool TryGetString(string key, out string value)
		{
			if (!m_stringDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetInt(string key, out int value)
		{
			if (!m_intDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetFloat(string key, out float value)
		{
			if (!m_floatDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetRequirements(string key, out List<Requirement> value)
		{
			if (!m_requirementDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetLootTable(string key, out List<LootDropTable> value)
		{
			if (!m_lootTableDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetStringList(string key, out List<string> value)
		{
			if (!m_stringListDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetIntList(string key, out List<int> value)
		{
			if (!m_intListDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetFloatList(string key, out List<float> value)
		{
			if (!m_floatListDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		public bool TryGetIntDictionary(string key, out Dictionary<int, int> value)
		{
			if (!m_intDicDic.TryGetValue(key, out value))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks the string, int, float, requirement, string-list and loot-table dictionaries.
		/// </summary>
		public bool HasKey(string key)
		{
			return m_stringDic.ContainsKey(key) || m_intDic.ContainsKey(key) 
				|| m_floatDic.ContainsKey(key) || m_requirementDic.ContainsKey(key)
				|| m_stringListDic.ContainsKey(key) || m_lootTableDic.ContainsKey(key);
		}
	}
}
