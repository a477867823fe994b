using BelteDex.JamLogic.Model;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class WazeMessageTests(StandInFixture server)
    {
        // The Waze selector saves a custom message; the save answers the stored list.
        [Fact]
        public async Task SavedCustomMessageIsInTheAnsweredList()
        {
            using var client = await server.Connect();

            var saved = await client.SaveWazeCustomMessage(new WazeBankMessage { Message = "Lane closed" });

            Assert.Contains(saved, t => t.Message == "Lane closed");
        }
    }
}
