using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class DeviceLogTests(StandInFixture server)
    {
        private static readonly DateTime T0 = new(2024, 3, 1, 8, 0, 0, DateTimeKind.Utc);

        // Rows logged each hour; the values keep their types across the wire (the TLD report
        // casts them back).
        [Fact]
        public async Task LogsAreReadByDateRangeAndBefore()
        {
            for (var i = 0; i < 4; i++)
                server.State.AddLog(30, DeviceLogType.Status, null, null,
                    new LogRow { DateTime = T0.AddHours(i), Values = new object[] { i, $"row {i}" } });
            using var client = await server.Connect();

            var atTwo = await client.GetLog(30, DeviceLogType.Status, T0.AddHours(2), false);
            Assert.Equal(1, atTwo.Value);
            Assert.Equal("row 1", atTwo.Values[1]);
            Assert.Equal(2, (await client.GetLog(30, DeviceLogType.Status, T0.AddHours(2), true)).Value);

            var range = await client.GetLogs(30, DeviceLogType.Status, null, null, null, T0.AddHours(1), T0.AddHours(3), false);
            Assert.Equal(new object[] { 1, 2 }, range.Select(t => t.Value));

            var previous = await client.GetPreviousLogs(30, DeviceLogType.Status, null, null, null, T0.AddHours(3), 2);
            Assert.Equal(new[] { T0.AddHours(1), T0.AddHours(2) }, previous.Select(t => t.DateTime));
        }
    }
}
