using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class DevToolsJobTests
    {
        private static int Value(LogicLayerServer server, string player, string item)
        {
            var found = server.Record(player).Player.Inventory.Data.BasicItems.FirstOrDefault(i => i.NameId == item);
            return found == null ? 0 : found.Value;
        }

        // The console's inventory cheat (DebugInventoryModification.ExecuteAddLootTableOnServer) as it calls the layer.
        [Fact]
        public void TheConsolesLootTableAddedShowsInTheInventory()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("console_player");
                int soft = Value(server, "console_player", "item_currency_soft");

                GenericSharedDataObject added = client.Call<GenericSharedDataObject>(done => client.Layer.AddLootTable(
                    new LootDropTable { NameId = "item_currency_soft", Amount = 100 }, new Dictionary<string, string> { { "AddReason", "cheat" } }, 1, done));

                Assert.Equal(SharedDataBaseObject.NetworkError.Success, added.ServerError);
                Assert.Contains(added.InventoryChanges.BasicItems, i => i.NameId == "item_currency_soft" && i.Value == 100);
                Assert.Equal(soft + 100, Value(server, "console_player", "item_currency_soft"));
            }
        }
    }
}
