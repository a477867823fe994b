using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using BelteDex.JamLogic.Model.TaskParams;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class LaunchTaskTests(StandInFixture server)
    {
        // Login completes once the callback stream is open, so a task launched right after it
        // gets its feedback there: TaskFeedback emits it and TaskFeedbacks keeps the latest per
        // task.
        [Fact]
        public async Task TaskLaunchedRightAfterLoginReportsItsFeedback()
        {
            using var client = await server.Connect();
            var done = client.TaskFeedback.FirstAsync(t => t.Status == TaskStatus.Done).Timeout(TimeSpan.FromSeconds(10)).ToTask();

            await client.LaunchTask(new GetDisplayInfoTaskParam());

            var feedback = await done;
            Assert.Equal(100, feedback.Details.Progress[0].PercentComplete);
            Assert.Equal(TaskStatus.Done, client.TaskFeedbacks.Lookup(feedback.TaskId).Value.Status);
        }
    }
}
