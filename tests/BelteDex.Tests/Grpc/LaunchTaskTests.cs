using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using BelteDex.JamLogic.Model.TaskParams;
using TaskStatus = BelteDex.JamLogic.Model.Constants.TaskStatus;

namespace BelteDex.Tests.Grpc
{
    [Collection("JamLogic stand-in")]
    public class LaunchTaskTests(StandInFixture server)
    {
        // The task's feedback comes back on the callback stream: TaskFeedback emits it and
        // TaskFeedbacks keeps the latest per task.
        [Fact]
        public async Task LaunchedTaskReportsItsFeedback()
        {
            using var client = await server.Connect();
            await ContainerTests.WaitFor(() => server.State.SubscriberCount == 1);
            var done = client.TaskFeedback.FirstAsync(t => t.Status == TaskStatus.Done).Timeout(TimeSpan.FromSeconds(10)).ToTask();

            await client.LaunchTask(new GetDisplayInfoTaskParam());

            var feedback = await done;
            Assert.Equal(100, feedback.Details.Progress[0].PercentComplete);
            Assert.Equal(TaskStatus.Done, client.TaskFeedbacks.Lookup(feedback.TaskId).Value.Status);
        }
    }
}
