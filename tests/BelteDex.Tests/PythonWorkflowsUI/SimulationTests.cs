/*
 * Runs a workflow script through a stepped simulation, one run per simulated minute. Speed and
 * vehicle-count logs for one radar are built in memory and handed to a
 * SimulatedLogExtrapolationFactory, whose only device source is a bridge holding that radar.
 * Before each run the test moves the factory's clock forward and opens a new results row. The
 * variable store is reused across runs, so the script's state carries from one minute to the next.
 * Afterwards the test checks the sequence of states and the recorded results table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.gRPCJamLogicClient;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods;
using BelteDex.JamLogic.PythonWorkflows;
using BelteDex.JamLogic.PythonWorkflowsUI;
using BelteDex.JamLogic.PythonWorkflowsUI.ViewModels;
using BelteDex.Tests.PythonWorkflows;

namespace BelteDex.Tests.PythonWorkflowsUI
{
    public class SimulationTests
    {
        // The client side a simulation reads devices from: one radar, nothing else.
        private class OneDeviceBridge : IWorkflowConfigurationBridge
        {
            private readonly Device _device;
            public OneDeviceBridge(Device device) => _device = device;
            /// <summary>
            /// Any id other than the held device's gets null.
            /// </summary>
            public Task<Device> GetDevice(int deviceId) => Task.FromResult(deviceId == _device.Id ? _device : null);
            public gRPCJamLogic Client => throw new NotSupportedException();
            public Task<IEnumerable<Device>> GetDevices(IEnumerable<int> deviceIds) => throw new NotSupportedException();
            public Task<Message> GetMessage(int messageId) => throw new NotSupportedException();
            public Task<Folder> GetFolder(int folderId) => throw new NotSupportedException();
            public Task<PythonWorkflowTemplate> GetTemplate(int templateId) => throw new NotSupportedException();
            public Task<IEnumerable<int>> GetLanes(int deviceId) => throw new NotSupportedException();
            public IEnumerable<ContainerBase> GetDevicesInAqwFolder(int folderId) => throw new NotSupportedException();
            public Task<ContainerBase> OpenWorkflow() => throw new NotSupportedException();
            public Task<PythonWorkflowTemplate> OpenTemplate() => throw new NotSupportedException();
            public Task<PythonWorkflowTemplate> Save(PythonWorkflowTemplate template) => throw new NotSupportedException();
            public void UnselectFile() => throw new NotSupportedException();
            public IEnumerable<ContainerBase> ChooseDevicesForVariable(WorkflowTemplateVariableViewModel variable) => throw new NotSupportedException();
            public Message OpenMessage() => throw new NotSupportedException();
            public Folder ChooseAqwFolder() => throw new NotSupportedException();
            public string ChooseMailingList(string current) => throw new NotSupportedException();
            public string ChooseHarAudio(string current) => throw new NotSupportedException();
            public DateTime ToUtcTime(DateTime localTime) => localTime;
            public DateTime ToLocalTime(DateTime utcTime) => utcTime;
        }

        [Fact]
        public void SteppedSimulationFollowsCongestionThroughTheDownloadedLogsAndRecordsItsVariablesAndActions()
        {
            // Radar 5 needs three rows to enter or leave a state, with speed thresholds of 60, 40
            // and 20 km/h.
            var radar = new RadarDataLoggerDevice
            {
                Id = 5, SlowIn = 3, SlowOut = 3,
                NormalSpeed = new SpeedUnit { Kmh = 60 }, SlowSpeed = new SpeedUnit { Kmh = 40 }, StoppedSpeed = new SpeedUnit { Kmh = 20 },
            };
            var start = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc);
            // One row a minute: 80 km/h for five minutes, then 10 km/h; ten vehicles each minute.
            var speeds = new DeviceLogKey(5, DeviceLogType.Radar, RadarLogType.Speed);
            var counts = new DeviceLogKey(5, DeviceLogType.Radar, RadarLogType.VehiclesCount);
            for (var m = 0; m < 10; m++)
            {
                speeds.LogFile.Add(new LogRow { DateTime = start.AddMinutes(m), Values = new object[] { m < 5 ? 80 : 10 } });
                counts.LogFile.Add(new LogRow { DateTime = start.AddMinutes(m), Values = new object[] { 10 } });
            }

            // Both log keys for radar 5 are handed to the factory as its downloaded logs.
            var factory = new SimulatedLogExtrapolationFactory(new OneDeviceBridge(radar)) { DeviceLogs = new[] { speeds, counts } };
            var engine = new PythonWorkflowsEngine(factory, new AqwAlgorithm(new FakeAqwProvider(new FakeLogProvider())), null);
            // Template 0 feeds the previous 'state' into SimulateCongestionLevel and stores the
            // result. While the result is Stopped, it activates message 12 on device 5 with the
            // text 'stopped'.
            engine.LoadWorkflow(new PythonWorkflowTemplate
            {
                Id = 0,
                Script = PythonWorkflowsEngine.ScriptHeader + "state = it.SimulateCongestionLevel('5', it.GetVariable('state'))\n" +
                         "it.SetVariable('state', state)\nif state == TravelTimeState.Stopped:\n    it.ActivateMessage('5', '12', 'stopped')"
            }, true);

            // As the simulation loop does: one results row and one run per step, the store shared.
            var store = new Dictionary<string, object>();
            var states = new List<TravelTimeState>();
            for (var m = 0; m < 10; m++)
            {
                // The clock and a fresh results row are set before each run, so each minute's
                // variables and actions land in that minute's row.
                factory.CurrentTime = start.AddMinutes(m);
                factory.SimulationResults.NewRow();
                // The same store is passed at every step, which is how the previous minute's state
                // reaches the script.
                engine.RunWorkflow(0, new Dictionary<string, WorkflowVariableBridge>(), store, factory.CurrentTime, factory.CurrentTime, true);
                states.Add((TravelTimeState)store["state"]);
            }

            // Free once three fast minutes are logged; stopped once three slow ones are (SlowIn 3).
            const TravelTimeState u = TravelTimeState.Unknown, ok = TravelTimeState.Ok, stop = TravelTimeState.Stopped;
            // Slow rows begin at minute 5, so the third slow row is at minute 7, the first Stopped
            // step.
            Assert.Equal(new[] { u, u, ok, ok, ok, ok, ok, stop, stop, stop }, states);
            var table = factory.SimulationResults.Value;
            Assert.Equal(10, table.Rows.Count);
            Assert.Equal(TravelTimeState.Ok, table.Rows[2]["state"]);
            // Row 6 is still Ok, so no action was recorded. Row 7 holds the first activation, with
            // the text argument kept quoted.
            Assert.Equal(DBNull.Value, table.Rows[6][LocalizationResource.Actions]);
            Assert.Equal("ActivateMessage(5, 12, 'stopped')", table.Rows[7][LocalizationResource.Actions]);
        }
    }
}
