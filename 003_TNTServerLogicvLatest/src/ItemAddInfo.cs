using PELVAVIO.Shared.vLatest.Generic;

namespace TNTServerLogic.vLatest
{
    /// <summary>
    /// What one add of an item brings: the amount added, the level and key id it comes with, and
    /// where it comes from. Handed to the on-add actions of ServerLogicInventory.
    /// </summary>
    public class ItemAddInfo
    {
        public int Added { get; set; }
        public int Level { get; set; }
        public string KeyId { get; set; }
        public EquipmentSource Source { get; set; }
    }
}
