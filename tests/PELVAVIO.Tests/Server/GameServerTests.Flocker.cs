/*
 * Checks that the server's flocker endpoints refuse ids the player does not own. After a login
 * that gives a token, fusion, evolution start and evolution abort each answer with status 422 and
 * their own error.
 */
using System.Collections.Generic;
using ChimeraWS.Shared.WebService.DTO;
using PELVAVIO.Shared.vLatest.DTO;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.DTO.Flocker;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using Xunit;

namespace PELVAVIO.Tests.Server
{
    public partial class GameServerTests
    {
        [Fact]
        public void FlockerRequestsForAFlockerThePlayerLacksAreRefused()
        {
            // Start and abort of an evolution share one path and differ only in the HTTP method,
            // POST versus DELETE.
            m_client.RegisterResponseTypeAndService<FuseFlockersRequestDTO, FuseFlockersResponseDTO>("api/v1/flocker/fuse", HttpMethods.Post);
            m_client.RegisterResponseTypeAndService<StartEvolveFlockerQuestRequestDTO, StartEvolveFlockerQuestResponseDTO>("api/v1/quest/flocker/evolve", HttpMethods.Post);
            m_client.RegisterResponseTypeAndService<AbortFlockerEvolveQuestRequestDTO, AbortFlockerEvolveQuestResponseDTO>("api/v1/quest/flocker/evolve", HttpMethods.Delete);
            int status;
            // The login is sent without a token; its UserToken authorizes every request after it.
            string token = Send<LoginResponseDTO>(new LoginRequestDTO { CytavikId = "player_a", CytavikAccessToken = "signed-in" }, null, out status).UserToken;

            // The ids 9999 and 9998 are taken as absent from a new player's inventory.
            FuseFlockersResponseDTO fused = Send<FuseFlockersResponseDTO>(new FuseFlockersRequestDTO { SourceFlockerId = 9999, TargetFlockerId = 9998, SelectedFlockerIds = new List<int> { 1 } }, token, out status);
            Assert.Equal(422, status);
            Assert.Equal(FuseFlockerResult.InvalidSourceOrTargetFlocker, fused.FuseFlockerResultSharedData.Error);

            StartEvolveFlockerQuestResponseDTO started = Send<StartEvolveFlockerQuestResponseDTO>(new StartEvolveFlockerQuestRequestDTO { FlockerUniqueId = 9999, BranchIndex = 1 }, token, out status);
            Assert.Equal(422, status);
            Assert.Equal(RESTResultEnum.DataNotFound, started.OperationResult);

            // No evolution was ever started for this player, so the abort has nothing to end and
            // gives SemanticError rather than DataNotFound.
            AbortFlockerEvolveQuestResponseDTO aborted = Send<AbortFlockerEvolveQuestResponseDTO>(new AbortFlockerEvolveQuestRequestDTO(), token, out status);
            Assert.Equal(422, status);
            Assert.Equal(RESTResultEnum.SemanticError, aborted.OperationResult);
        }
    }
}
