using System.Reactive.Linq;
using System.Reflection;
using BelteDex.JamLogic.Client.WpfInterface;
using BelteDex.JamLogic.Client.WpfInterface.Services.Interfaces;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.AlarmSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Tests.Grpc;

namespace BelteDex.Tests.Client
{
    [Collection("JamLogic stand-in")]
    public class AutomationTests(StandInFixture server)
    {
        // The automation manager shows the data file's two equal battery alarms as one rule on the
        // sign and the radar, and the radar's status task; the edits saved are there on reopening.
        // A rule that holds a device other than a sign is not offered the defective pixel alarm.
        [Fact]
        public async Task AutomationManagerSavesAlertRulesAndAutomaticTasks()
        {
            using var client = await server.Connect();
            JlContext.Client = client;
            JlContext.MessageBox = Silent.Create<IMessageBoxService>();
            var manager = await OpenAutomationManager();

            var rule = Assert.Single(manager.AlertsByType);
            Assert.Equal(new[] { 101, 107 }, rule.DeviceIds.Select(t => t.First).Order());
            Assert.DoesNotContain(AlarmType.DefectivePixel, rule.AvailableAlarms);
            ((LowBatteryAlarmSetting)rule.TypedViewModel.Alarm).Threshold = 12;
            var task = Assert.Single(manager.AutomatesByType);
            Assert.Equal(TaskType.GetStatus, task.Type);
            task.Automate.Seconds = 600;
            await manager.Save.Execute();

            var reopened = await OpenAutomationManager();
            rule = Assert.Single(reopened.AlertsByType);
            Assert.Equal(2, rule.DeviceIds.Count);
            Assert.Equal(12, ((LowBatteryAlarmSetting)rule.TypedViewModel.Alarm).Threshold);
            Assert.Equal(600, Assert.Single(reopened.AutomatesByType).Automate.Seconds);
        }

        // Switching a rule to worker presence and then on to another kind drops the placeholder
        // device that worker presence puts in place of the rule's devices.
        [Fact]
        public async Task LeavingWorkerPresenceDropsItsPlaceholderDevice()
        {
            using var client = await server.Connect();
            JlContext.Client = client;
            JlContext.MessageBox = Silent.Create<IMessageBoxService>();
            var rule = Assert.Single((await OpenAutomationManager()).AlertsByType);

            rule.Type = AlarmType.WorkerPresence;
            Assert.True(rule.Single);
            rule.Type = AlarmType.CommunicationLoss;

            Assert.False(rule.Single);
            Assert.Empty(rule.DeviceIds);
        }

        // The mailing lists editor's rows need WPF's collection view, so this goes through the
        // client calls the editor makes: the data file's list, an address changed and saved.
        [Fact]
        public async Task MailingListEditSurvivesReading()
        {
            using var client = await server.Connect();
            var list = Assert.Single(await client.GetMailingLists(), t => t.Name == "Maintenance crew");
            Assert.Equal(new[] { "crew@example.com", "supervisor@example.com" }, list.Emails);

            list.Emails[1] = "foreman@example.com";
            await client.SaveMailingLists(new List<MailingList> { list });

            list = Assert.Single(await client.GetMailingLists());
            Assert.Equal(new[] { "crew@example.com", "foreman@example.com" }, list.Emails);
        }

        private static async Task<AutomationManagerViewModel> OpenAutomationManager()
        {
            var manager = new AutomationManagerViewModel { Window = new ResultWindow() };
            await manager.Load.FirstAsync().Timeout(TimeSpan.FromSeconds(30));
            return manager;
        }

        /// <summary>
        /// A service or window that does nothing and answers defaults.
        /// </summary>
        public class Silent : DispatchProxy
        {
            public static T Create<T>() => Create<T, Silent>();

            protected override object Invoke(MethodInfo method, object[] args)
            {
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }
    }
}
