using System.Data;
using BelteDex.JamLogic.Model.Security;
using BelteDex.Utilities;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class SecurityTests(StandInFixture server)
    {
        // The security screen's round: load, save a new user joining organization 1, read the
        // user and the organization's members back, send the welcome message.
        [Fact]
        public async Task UsersAndEnterprisesAreSavedAndReadBack()
        {
            using var client = await server.Connect();
            var before = await client.GetSecurity();
            Assert.Contains(before.Enterprises, t => t.Id == 1);

            await client.SaveSecurity(
                new List<Triplet<User, List<Pair<DataRowState, int>>, List<Pair<DataRowState, int>>>>
                {
                    new(new User { RealName = "Jane Roe", Email = "jane" },
                        new List<Pair<DataRowState, int>> { new(DataRowState.Added, 1) }, new List<Pair<DataRowState, int>>())
                },
                new List<Pair<Enterprise, List<Pair<DataRowState, int>>>>
                {
                    new(new Enterprise { Name = "West" }, new List<Pair<DataRowState, int>> { new(DataRowState.Added, 1) })
                });

            var after = await client.GetSecurity();
            var jane = after.Users.Single(t => t.RealName == "Jane Roe");
            var west = after.Enterprises.Single(t => t.Name == "West");
            Assert.Contains(after.RelEntTrusts, t => t.OwnerId == west.Id && t.TrustId == 1);
            Assert.Equal(new List<int> { 1 }, (await client.GetUser(jane.Id)).SelectedEnterprises);
            Assert.Contains(jane.Id, await client.GetUsersForOrganization(1));

            await client.SendWelcomeMessage(jane.Id);
            Assert.Contains(jane.Id, server.State.WelcomeMessagesSent);
        }
    }
}
