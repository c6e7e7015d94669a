/*
 * Checks a fresh sign-in against the server: the login creates the player's server record with an
 * inventory, and a server-time fetch through the logic layer then answers without a network error.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    public class StartJobTests
    {
        [Fact]
        public void LoginMakesThePlayerFromTheShippedStartBalancingAndTheServerTimeFollows()
        {
            using (var server = new LogicLayerServer())
            {
                LogicLayerServer.Player client = server.SignIn("start_player");
                // Record reads the server's own player record, so this shows the login made the
                // player there and not only on the client.
                Assert.NotNull(server.Record("start_player").Player.Data.Inventory);
                FetchServerTimeSharedDataObject time = client.Call<FetchServerTimeSharedDataObject>(done => client.Layer.FetchServerTime(done));
                Assert.Equal(SharedDataBaseObject.NetworkError.Success, time.ServerError);
            }
        }
    }
}
