using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using DynamicData.Kernel;
using JamLogicServer;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class ContainerTests(StandInFixture server)
    {
        // Login fetches the root containers, then the folders' children down the tree, so the
        // client holds every container of the stand-in's data file, nested folders' included.
        [Fact]
        public async Task LoginFetchesTheContainerTree()
        {
            var file = StandInState.Load(Path.Combine(AppContext.BaseDirectory, Program.DataFileName)).Containers.Values;
            using var client = await server.Connect();

            Assert.All(file, t =>
            {
                var held = client.Containers.Lookup(t.Id).ValueOrDefault();
                Assert.IsType(t.GetType(), held);
                Assert.Equal(t.Parent, held.Parent);
            });
        }

        // GetContainers fills the Containers cache; a container the client saves arrives whole on
        // ContainerChangedFull and updates the cache, and a new one gets an id of its own.
        [Fact]
        public async Task ContainersAreFetchedAndKeptUpToDate()
        {
            server.State.SaveContainer(new Folder { Id = 10, Name = "Highway 20" });
            using var client = await server.Connect();

            await client.GetContainers(new List<int> { 10, 11 });
            Assert.Equal("Highway 20", client.Containers.Lookup(10).Value.Name);
            Assert.False(client.Containers.Lookup(11).HasValue);

            var changed = client.ContainerChangedFull.FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask();
            await WaitFor(() => server.State.SubscriberCount == 1); // this client's stream only
            Assert.Equal(10, await client.SaveContainer(new Folder { Id = 10, Name = "Highway 20 east" }, SaveContainerOptions.SaveContainer));

            Assert.Equal(10, (await changed).Container.Id);
            Assert.Equal("Highway 20 east", client.Containers.Lookup(10).Value.Name);
            var id = await client.SaveContainer(new Folder { Name = "Highway 30" }, SaveContainerOptions.SaveContainer);
            await client.GetContainers(new List<int> { id });
            Assert.Equal("Highway 30", client.Containers.Lookup(id).Value.Name);
        }

        [Fact]
        public async Task SetLogIntervalReachesTheServer()
        {
            using var client = await server.Connect();

            await client.SetLogInterval(new List<int> { 21, 22 }, TimeSpan.FromMinutes(5));

            Assert.Equal(TimeSpan.FromMinutes(5), server.State.LogIntervals[21]);
            Assert.Equal(TimeSpan.FromMinutes(5), server.State.LogIntervals[22]);
        }

        internal static async Task WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(25);
            Assert.True(condition());
        }
    }
}
