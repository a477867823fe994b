using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class DeviceLogTests(StandInFixture server)
    {
        // A log row's values keep their types across the wire (the TLD report casts them back).
        [Fact]
        public async Task LogValuesKeepTheirTypes()
        {
            var date = new DateTime(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);
            server.State.AddLog(30, DeviceLogType.Status, null, null, new LogRow { DateTime = date, Values = new object[] { 1, "row 1" } });
            using var client = await server.Connect();

            var row = await client.GetLog(30, DeviceLogType.Status, date, true);

            Assert.IsType<int>(row.Values[0]);
            Assert.Equal("row 1", row.Values[1]);
        }
    }
}
