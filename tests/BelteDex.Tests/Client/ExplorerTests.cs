using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Tests.Grpc;

namespace BelteDex.Tests.Client
{
    [Collection("JamLogic stand-in")]
    public class ExplorerTests(StandInFixture server)
    {
        // The schedule editor's "+": the explorer opens in the schedule's folder on its sub-folders
        // and workflows; OK hands back the workflow picked and the folder.
        [Fact]
        public async Task OkHandsBackTheWorkflowPickedAndItsFolder()
        {
            using var client = JlContext.Client = await server.Connect();
            var args = new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.Workflow, ContainerType.Unknown) { Folder = 100 };
            var explorer = new ExplorerViewModel(args) { Window = new ResultWindow() };

            Assert.Contains(explorer.Items, t => t.Id == 110);
            Assert.All(explorer.Items, t => Assert.True(t is Folder || t.Type == ContainerType.Workflow));
            explorer.Selected = explorer.Items.Single(t => t.Id == 2004);
            await explorer.Ok.Execute();

            Assert.Equal((true, 100, 2004), (explorer.Window.Result, args.SelectedFolder.Id, args.SelectedFile.Id));
        }

        // The "..." of a traffic light's program offers only the phase plans of its pattern and
        // driving side.
        [Fact]
        public async Task PhasePlansOfAnotherDrivingSideAreLeftOut()
        {
            using var client = JlContext.Client = await server.Connect();
            ExplorerViewModel Explorer(DrivingSide side) =>
                new(new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.TldPhasePlan, Pattern.Cross, side) { Folder = 100 });

            Assert.Contains(Explorer(DrivingSide.Right).Items, t => t.Id == 2003);
            Assert.DoesNotContain(Explorer(DrivingSide.Left).Items, t => t.Id == 2003);
        }

        // At the roots the explorer offers folders only, as its callers read the folder of the
        // container chosen: a message saved with no folder is not offered there.
        [Fact]
        public async Task AtTheRootsNoContainerIsOffered()
        {
            using var client = JlContext.Client = await server.Connect();
            var message = new Message { Name = "No folder" };
            message.Id = await client.SaveContainer(message, SaveContainerOptions.Full);
            await client.GetContainers(new List<int> { message.Id });
            var explorer = new ExplorerViewModel(new ExplorerArgs(ExplorerWindowMode.Open, ContainerType.Message, ContainerType.Unknown));
            await client.DeleteContainer(message);

            Assert.Contains(explorer.Items, t => t.Id == 100);
            Assert.All(explorer.Items, t => Assert.IsAssignableFrom<Folder>(t));
        }
    }
}
