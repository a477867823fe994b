using BelteDex.JamLogic.Client.WpfInterface;
using BelteDex.JamLogic.Client.WpfInterface.Commands;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Tests.Grpc;

namespace BelteDex.Tests.Client;

[Collection("JamLogic stand-in")]
public class DeleteTests(StandInFixture server)
{
    // Delete is refused for a folder that holds children, allowed once it holds none.
    [Fact]
    public async Task DeleteIsRefusedForAFolderWithChildren()
    {
        using var client = await server.Connect();
        JlContext.Client = client;
        var folder = new Folder { Id = 2310, Name = "Full", Childs = { Tuple.Create(ContainerType.Vms, 2311) } };

        Assert.False(JamLogicCommandSet.CanDeleteContainer(folder));
        folder.Childs.Clear();
        Assert.True(JamLogicCommandSet.CanDeleteContainer(folder));
    }

    // A deleted device leaves the client, the server and its folder's children, so the next
    // login has it nowhere.
    [Fact]
    public async Task DeletedDeviceIsGoneAfterTheNextLogin()
    {
        server.State.SaveContainer(new Folder { Id = 2320, Name = "Work zone", Childs = { Tuple.Create(ContainerType.Vms, 2321) } });
        server.State.SaveContainer(new VmsDevice { Id = 2321, Name = "Sign", Parent = 2320 });
        using (var client = await server.Connect())
        {
            await client.DeleteContainer(client.Containers.Lookup(2321).Value);
            Assert.False(client.Containers.Lookup(2321).HasValue);
        }
        Assert.False(server.State.Containers.ContainsKey(2321));

        using var again = await server.Connect();
        Assert.False(again.Containers.Lookup(2321).HasValue);
        Assert.Empty(((Folder)again.Containers.Lookup(2320).Value).Childs);
    }
}
