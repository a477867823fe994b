using BelteDex.JamLogic.Model;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class WazeMessageTests(StandInFixture server)
    {
        // A new message gets an id; saving with that id replaces its text. Each save returns the
        // whole list.
        [Fact]
        public async Task CustomMessagesAreAddedAndReplaced()
        {
            using var client = await server.Connect();
            var count = (await client.GetWazeCustomMessages()).Count();

            var added = (await client.SaveWazeCustomMessage(new WazeBankMessage { Message = "Lane closed" })).ToList();
            var id = added.Single(t => t.Message == "Lane closed").Id;
            Assert.Equal(count + 1, added.Count);

            var replaced = await client.SaveWazeCustomMessage(new WazeBankMessage { Id = id, Message = "Lane open" });
            Assert.Equal("Lane open", replaced.Single(t => t.Id == id).Message);
            Assert.Equal(count + 1, (await client.GetWazeCustomMessages()).Count());
        }
    }
}
