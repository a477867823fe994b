using System.Data;
using BelteDex.JamLogic.Model.Security;
using BelteDex.Utilities;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class SecurityTests(StandInFixture server)
    {
        // The security screen saves a new user joining organization 1 and loads the users again.
        [Fact]
        public async Task SavedUserIsLoadedAgain()
        {
            using var client = await server.Connect();

            // The user's first list holds one Added pair for organization 1 and its second list is
            // empty; a new organization, West, is sent alongside it.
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

            // The user is found by RealName, as it was sent without an Id.
            Assert.Contains((await client.GetSecurity()).Users, t => t.RealName == "Jane Roe");
        }
    }
}
