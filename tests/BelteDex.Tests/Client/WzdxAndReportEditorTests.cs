using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.WZDx.Enum;
using BelteDex.Tests.Grpc;

namespace BelteDex.Tests.Client
{
    // The WZDx information window and the report editor over the client and the stand-in's data
    // file: an edit saved in one is there when the window is opened again.
    [Collection("JamLogic stand-in")]
    public class WzdxAndReportEditorTests(StandInFixture server)
    {
        // A lane's status and a restriction added to a lane are saved with the work zone.
        [Fact]
        public async Task LanesSavedWithTheWorkZoneAreThereWhenItOpensAgain()
        {
            using var client = await Connect();
            var window = new ResultWindow();
            var infos = new EditWzdxInfosViewModel(new EditWzdxInfosArgs(WorkZone(client))) { Window = window };
            Assert.Equal(2, infos.Infos.Lanes.Count);
            Assert.Equal(WorkTypeName.Maintenance, infos.Infos.TypesOfWork.Single().WorkTypeName);

            infos.Infos.Lanes[0].LaneStatus = LaneStatus.Closed;
            await infos.Infos.Lanes[1].AddRestrictions.Execute();
            await infos.Save.Execute();

            Assert.True(window.Result);
            await client.GetContainers(new List<int> { 2200 });
            var again = new EditWzdxInfosViewModel(new EditWzdxInfosArgs(WorkZone(client)));
            Assert.Equal(LaneStatus.Closed, again.Infos.Lanes[0].LaneStatus);
            Assert.Single(again.Infos.Lanes[1].RestrictionsList);
        }

        // Cancel leaves the cached work zone as it was: the window edits a copy.
        [Fact]
        public async Task CancelLeavesTheCachedWorkZoneAsItWas()
        {
            using var client = await Connect();
            var status = WorkZone(client).WzActivity.LaneList[0].LaneStatus;
            var infos = new EditWzdxInfosViewModel(new EditWzdxInfosArgs(WorkZone(client))) { Window = new ResultWindow() };

            infos.Infos.Lanes[0].LaneStatus = status == LaneStatus.Closed ? LaneStatus.Open : LaneStatus.Closed;
            await infos.Cancel.Execute();

            Assert.Equal(status, WorkZone(client).WzActivity.LaneList[0].LaneStatus);
        }

        // The report editor's column models hold WPF types (ReportFilterModel's Visibility), so
        // this goes through what its Load and Save do: the schema read with GetContainers, a
        // column's data source replaced as a change of source type does, and SaveContainer.
        [Fact]
        public async Task AColumnSourceSavedWithTheReportSchemaIsThereWhenItOpensAgain()
        {
            using var client = await Connect();
            var schema = await Schema(client);
            Assert.Equal("Name", ((ReportDataSourceContainer)schema.TitleColumns.Single().Data).PropertyName);
            Assert.Equal("Position.Latitude", ((ReportDataSourceContainer)schema.DataColumns.Single().Data).PropertyName);

            schema.TitleColumns[0].Data = new ReportDataSourceTime();
            await client.SaveContainer(schema, SaveContainerOptions.SaveContainer);

            Assert.Equal(ReportDataSourceType.Time, (await Schema(client)).TitleColumns[0].Data.Type);
        }

        private static async Task<ReportSchema> Schema(gRPCJamLogic client)
        {
            await client.GetContainers(new List<int> { 2201 });
            return (ReportSchema)client.Containers.Lookup(2201).Value;
        }

        private async Task<gRPCJamLogic> Connect()
        {
            var client = await server.Connect();
            JlContext.Client = client;
            JlContext.ViewModels = new ViewModelFactory();
            return client;
        }

        private static WorkzoneDevice WorkZone(gRPCJamLogic client)
        {
            return (WorkzoneDevice)client.Containers.Lookup(2200).Value;
        }
    }
}
