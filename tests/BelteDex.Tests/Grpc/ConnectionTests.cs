using System.Reactive.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security;
using BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.JamLogic.gRPCJamLogicClient;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class ConnectionTests(StandInFixture server)
    {
        // What CommTest does for each server: a client per mode, then GetVersion.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task GetVersionAnswersOverHttp2AndGrpcWeb(bool useGrpcWeb)
        {
            using var client = new gRPCJamLogic(System.Reactive.Concurrency.Scheduler.Immediate, null);
            client.CreateClient(server.Url, useGrpcWeb, false);

            Assert.Equal(server.State.Version, await client.GetVersion(string.Empty));
        }

        // Login feeds the session state: permissions, the user's organizations, the selected one
        // (default organization) and its time zone, which ToLocalTime/ToUtcTime apply.
        [Fact]
        public async Task LoginLoadsPermissionsEnterprisesAndTimeZone()
        {
            // Every test in the collection shares this state, so the changes are made under its
            // Sync lock.
            lock (server.State.Sync)
            {
                server.State.Enterprises[50] = new Enterprise { Id = 50, Name = "East", TimeZone = "America/New_York" };
                // The user selects organizations 1 and 50 and defaults to 50, which is why
                // Enterprises holds both keys and East is the selected one.
                server.State.Users[50] = new User { Id = 50, Email = "east", DefaultFkEnterprise = 50, SelectedEnterprises = { 1, 50 } };
                server.State.Passwords[50] = "pw";
            }
            using var client = await server.Connect("east", "pw");

            Assert.Equal("East", client.SelectedEnterprise.Name);
            Assert.Equal(new[] { 1, 50 }, client.Enterprises.Keys.OrderBy(t => t));
            Assert.True(client.ClientPermissions.HavePermissions(AdminRights.UserManagement));
            Assert.True(client.ClientPermissions.HavePermissions(ContainerType.Folder, ContainerBaseRights.Write));
            var utc = new DateTime(2024, 1, 1, 12, 0, 0);
            // New York is five hours behind UTC on 1 January, so noon UTC becomes 07:00 local, and
            // converting 07:00 back gives noon again.
            Assert.Equal(utc.AddHours(-5), client.ToLocalTime(utc));
            Assert.Equal(utc, client.ToUtcTime(utc.AddHours(-5)));
        }
    }
}
