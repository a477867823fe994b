using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.PythonWorkflowsUI;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class AqwProviderTests(StandInFixture server)
    {
        // The workflow editor's AQW provider over the client: a folder's devices are its device
        // children once the client holds the folder, devices are fetched into the cache, a saved
        // milepost reaches the server, and a run on the simulation's logs counts as simulated.
        [Fact]
        public async Task FolderDevicesAreFetchedAndSaved()
        {
            server.State.SaveContainer(new VmsDevice { Id = 41, Name = "VMS 41" });
            server.State.SaveContainer(new Folder { Id = 40, Name = "AQW", Childs = { Tuple.Create(ContainerType.Vms, 41), Tuple.Create(ContainerType.Folder, 42) } });
            using var client = await server.Connect();
            var aqw = new ClientAqwServiceProvider(client);

            await client.GetContainers(new List<int> { 40 });
            Assert.Equal(new[] { 41 }, aqw.GetDevicesInAqwFolder(40));

            var device = (Device)Assert.Single(await aqw.GetDevicesByIds(new[] { 41, 43 }));
            device.MilePost = 12.5;
            await aqw.SaveMilePost(device);
            Assert.Equal(12.5, ((Device)server.State.Containers[41]).MilePost);

            Assert.False(aqw.IsSimulated);
            aqw.SetLogExtrapolation(new SimulatedLogExtrapolationFactory(null).Create(null, 0));
            Assert.True(aqw.IsSimulated);
        }
    }
}
