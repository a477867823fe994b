using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class SpeedTrailerTaskTests(StandInFixture server)
    {
        // The speed-trailer screen's Send stores the triggers; its status read gives them back as
        // a task result for that device.
        [Fact]
        public async Task SentTriggersComeBackInTheStatusResult()
        {
            using var client = await server.Connect();
            await ContainerTests.WaitFor(() => server.State.SubscriberCount == 1);
            var status = client.TaskResult.OfType<GetSpeedTrailerStatusResult>().FirstAsync(t => t.DeviceId == 77)
                .Timeout(TimeSpan.FromSeconds(10)).ToTask();

            await client.LaunchTask(new SetSpeedTrailerTriggersTaskParam
            {
                DeviceId = 77,
                SpeedTrailerTriggerConfig = new SpeedTrailerTriggers { Config = new SpeedTrailerTriggersObject { DTmin = 30, HTrig = 90 }, Bitmap = new List<byte> { 0xF0 } }
            });
            await client.LaunchTask(new GetSpeedTrailerStatusTaskParam { DeviceId = 77 });

            var triggers = (await status).SpeedTrailerStatusParam.Triggers;
            Assert.Equal(30, triggers.Config.DTmin);
            Assert.Equal(90, triggers.Config.HTrig);
            Assert.Equal(new byte[] { 0xF0 }, triggers.Bitmap);
        }
    }
}
