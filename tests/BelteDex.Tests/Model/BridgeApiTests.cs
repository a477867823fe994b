using System.Text.Json.Nodes;
using BelteDex.JamLogic.Model.Properties;
using BelteDex.JamLogic.Model.Utilities;
using BridgeApi;
using Microsoft.Extensions.DependencyInjection;

namespace BelteDex.Tests.Model
{
    public class BridgeApiTests
    {
        /// <summary>
        /// Records each client name the helper asks for, so the test can check that every request
        /// used the same named client.
        /// </summary>
        private sealed class ClientFactory : IHttpClientFactory
        {
            public List<string> Names { get; } = new();
            public HttpClient CreateClient(string name) { Names.Add(name); return new HttpClient(); }
        }

        [Fact]
        public async Task HelperCallsTheBridgeApiAtTheConfiguredAddress()
        {
            await using var app = BridgeApi.Program.Start(0);
            var state = app.Services.GetRequiredService<BridgeState>();
            var saved = Settings.Default.BridgeApiBaseUrl;
            // The server is started with port 0, so its address is only known from the running
            // app's Urls.
            Settings.Default.BridgeApiBaseUrl = app.Urls.First() + "/api";
            try
            {
                var factory = new ClientFactory();
                var helper = new BelteDexBridgeApiHelper(factory);
                state.AddDelivery(new DateTime(2024, 5, 1), new JsonObject { ["serialNumber"] = "A1" });
                Assert.Single(await helper.GetDeliveredDeviceFromPackingSlip(new DateTime(2024, 5, 1), default));

                state.AddUnit("1FTVIN", new JsonObject { ["vin"] = "1FTVIN" });
                Assert.NotNull(await helper.GetUnitInformationsFromVin("1FTVIN", default));
                Assert.Null(await helper.GetUnitInformationsFromVin("OTHER", default)); // empty answer
                // A blank VIN is refused with an exception whose message mentions VIN, whereas an
                // unknown VIN returns null.
                var refused = await Assert.ThrowsAsync<Exception>(() => helper.GetUnitInformationsFromVin(" ", default));
                Assert.Contains("VIN", refused.Message);

                await helper.SaveAttributionLogs([new(), new()]);
                Assert.Equal(2, state.AttributionLogs.Count);
                await helper.SaveStatsTestRadio("{\"rssi\":-70}");
                Assert.Equal(-70, (int)Assert.Single(state.RadioLogs)["rssi"]);

                state.AddOpenOrder(7, new JsonObject { ["order"] = "SO-1" });
                Assert.Equal("SO-1", (string)JsonNode.Parse(await helper.GetOpenOrders(7))[0]["order"]);
                // An id with no open orders answers with the literal empty JSON array as text.
                Assert.Equal("[]", await helper.GetOpenOrders(8));
                Assert.All(factory.Names, name => Assert.Equal("AcceptInvalidCert", name));
            }
            finally
            {
                Settings.Default.BridgeApiBaseUrl = saved;
            }
        }
    }
}
