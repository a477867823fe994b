using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class SpeedTrailerTaskTests(StandInFixture server)
    {
        // The speed-trailer screen's status read comes back on TaskResult as that device's result.
        [Fact]
        public async Task StatusComesBackAsTheDevicesTaskResult()
        {
            using var client = await server.Connect();
            // ToTask subscribes immediately, before the task is launched, so a result that arrives
            // quickly is still caught. The ten-second timeout makes a missing reply fail the test
            // instead of hanging it.
            var status = client.TaskResult.OfType<GetSpeedTrailerStatusResult>().FirstAsync(t => t.DeviceId == 77)
                .Timeout(TimeSpan.FromSeconds(10)).ToTask();

            await client.LaunchTask(new GetSpeedTrailerStatusTaskParam { DeviceId = 77 });

            Assert.NotNull((await status).SpeedTrailerStatusParam.Status);
        }
    }
}
