using ProtoBuf;
using System.Collections.Generic;
using PELVAVIO.Shared.DTO;
using PELVAVIO.Shared.vLatest.Generic;

namespace PELVAVIO.Shared.vLatest.DTO
{
  /// <summary>
  /// Validate checks only that LootTable is present. TrackingDictionary may be null or empty, and
  /// LootTableLevel is not range-checked, so -1 and any other int pass.
  /// </summary>
  [ProtoContract]
  public class AddLootTableRequestDTO : TNTBaseRequest
  {
    /// <summary>The loot drop table to be added.</summary>
    [ProtoMember(1)]
    public LootDropTable LootTable { get; set; }

    /// <summary>
    /// Dictionary for an custom origin/trigger tracking codes. Those remain only on the server.
    /// Only use this for analytics/tracking/reporting entries!
    /// </summary>
    [ProtoMember(2)]
    public Dictionary<string, string> TrackingDictionary { get; set; }

    /// <summary>
    /// The currently unlocked level of the specified loot table. -1 for unknown / irrelevant.
    /// </summary>
    [ProtoMember(3)]
    public int LootTableLevel { get; set; }

    /// <summary>Checks if the DTO is valid</summary>
    /// <returns>True if valid, false if not</returns>
    public override bool Validate() => this.m_MissingArgumentCheckFactory.Create().CheckObjectForNull((object) this.LootTable).Perform();
  }
}
