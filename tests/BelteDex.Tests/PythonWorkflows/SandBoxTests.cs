/*
 * Exercises the SandBox that workflow scripts call into. Each test seeds the factory's provider
 * with containers and device logs, builds a sandbox through CreateSandBox, and checks either the
 * returned values or what the factory recorded. The factory is an instance field, so anything
 * added before CreateSandBox is visible to that sandbox. The tests cover device reference
 * resolution, one provider read per log, actions routed through a script engine, the
 * worst-consecutive-value scan, workzone neighbour distances, and grouping folder devices into
 * workzones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities.Methods;
using BelteDex.JamLogic.PythonWorkflows;

namespace BelteDex.Tests.PythonWorkflows
{
    public class SandBoxTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with an empty
        /// provider and no recorded actions.
        /// </summary>
        private readonly FakeFactory _factory = new();

        /// <summary>
        /// The actions and waitable actions are tied to the same fresh log set the sandbox reads
        /// from. When no variables are given, the factory's signs variables are used. The two times
        /// passed are local now and UTC now.
        /// </summary>
        private SandBox CreateSandBox(IDictionary<string, WorkflowVariableBridge> variables = null)
        {
            var logs = _factory.Create(null, 0);
            return new SandBox(logs, _factory.GetActions(null, logs), _factory.GetWaitableActions(null, logs), variables ?? FakeFactory.Signs(),
                new AqwAlgorithm(new FakeAqwProvider(_factory.Provider)), DateTime.Now, DateTime.UtcNow, false);
        }

        /// <summary>
        /// Every radar built here shares one longitude, so the distance between two of them depends
        /// only on their latitudes.
        /// </summary>
        private static RtmsDevice Rtms(int id, double latitude) => new() { Id = id, Position = new GpsPosition { Latitude = latitude, Longitude = -73.0 } };

        [Fact]
        public void DeviceReferencesResolveToIds()
        {
            var sandBox = CreateSandBox();

            // An indexed reference picks that entry of the variable, and a bare name gives its
            // first device (10). A numeric string is taken as the id itself. A name that is not a
            // variable throws KeyNotFoundException.
            Assert.Equal(30, sandBox.GetDeviceId("signs[2]"));
            Assert.Equal(10, sandBox.GetDeviceId("signs"));
            Assert.Equal(42, sandBox.GetDeviceId("42"));
            Assert.Equal(3, sandBox.Count("signs"));
            Assert.Throws<KeyNotFoundException>(() => sandBox.GetDeviceId("lights[0]"));
        }

        [Fact]
        public void LogIsReadFromTheProviderOnceAndAMissingValueThrowsWhenAsked()
        {
            // Only device 20 gets a status, so signs[1] finds it and signs[0] finds nothing.
            _factory.Provider.Add(20, DeviceLogType.Status, DeviceState.Power);
            var sandBox = CreateSandBox();

            Assert.Equal(DeviceState.Power, sandBox.Log("signs[1]", DeviceLogType.Status).Value);
            Assert.Equal(DeviceState.Power, sandBox.Log("20", DeviceLogType.Status).Value);
            // The same device was asked for twice through different references, yet the provider
            // counts one read.
            Assert.Equal(1, _factory.Provider.Reads);
            Assert.Null(sandBox.Log("signs[0]", DeviceLogType.Status).Value);

            // With DoThrow set, a fresh sandbox asking for a log that holds no value throws
            // instead of returning null.
            _factory.DoThrow = true;
            Assert.Throws<NullReferenceException>(() => CreateSandBox().Log("signs[0]", DeviceLogType.Status));
        }

        [Fact]
        public void ScriptActionsReachTheHostWithResolvedIdsAndWaitForUsesTheWaitableActions()
        {
            var engine = _factory.CreateEngine();

            engine.RunScript("it.BlankSign('signs[1]', 'closed')\nit.ActivateMessage('signs', '7')\nit.WaitFor.GetStatus(30)", FakeFactory.Signs(), DateTime.Now, DateTime.UtcNow, false);

            // The bare "signs" resolves to 10, and the missing third ActivateMessage argument
            // shows as an empty slot.
            Assert.Equal(new[] { "BlankSign(20, closed)", "ActivateMessage(10, 7, )" }, _factory.Actions);
            Assert.Equal(new[] { "GetStatus(30)" }, _factory.WaitedActions);
        }

        [Fact]
        public void WorstConsecutiveValueIsFoundPerSubLogAndTheScanEnds()
        {
            // Device 5's lane log gets values 2, 3, 2 under sub-log 0 and 0, 3, 1 under sub-log 1.
            foreach (var v in new object[] { 2, 3, 2 }) _factory.Provider.Add(5, DeviceLogType.Lane, 0, v);
            foreach (var v in new object[] { 0, 3, 1 }) _factory.Provider.Add(5, DeviceLogType.Lane, 1, v);
            var groups = new List<List<object>> { new() { 0, 1 }, new() { 2, 3 } };
            // DoThrow is set before the scan, yet the call below is expected to complete with one
            // entry per sub-log.
            _factory.DoThrow = true;

            Assert.Equal(new[] { 1, 0 }, CreateSandBox().GetWorstConsecutiveValueFromGroups("5", DeviceLogType.Lane, null, 2, 3, groups));

            var emptyLogs = _factory.Create(null, 0);
            // Replacing the log list with one that always returns no rows makes the scan return an
            // empty result.
            emptyLogs.Log = new EmptyLogs();
            Assert.Empty(emptyLogs.GetWorstConsecutiveValueFromGroups(5, DeviceLogType.Lane, null, 2, 3, groups));
        }

        private class EmptyLogs : LogExtrapolationList
        {
            /// <summary>
            /// Every lookup, whatever its device, count, type, id or sub-type, returns a new empty
            /// row list.
            /// </summary>
            public override List<LogExtrapolationRow> this[int deviceId, int nbr, DeviceLogType logType, int? logId, object subTypeValue] => new();
        }

        [Fact]
        public void WorkzoneNeighboursAreMeasuredInMetresOnEachSideOfTheSign()
        {
            var p = _factory.Provider;
            // Sign 1 has one route, to workzone 100, which has SlowOut 5 and lists radars 2 and 3.
            var sign = new VmsDevice { Id = 1, Routes = new Dictionary<int, Tuple<string, ContainerType>> { { 100, Tuple.Create("works", ContainerType.Workzone) } } };
            p.Containers[1] = sign;
            p.Containers[100] = new WorkzoneDevice { Id = 100, SlowOut = 5, RelRouteDevices = new List<RelRouteDevice> { new() { DeviceId = 2 }, new() { DeviceId = 3 } } };
            p.Containers[2] = Rtms(2, 45.0045);
            p.Containers[3] = Rtms(3, 44.9973);
            // The sign faces NB at latitude 45.0. Radar 2 lies north at 45.0045 and radar 3 south
            // at 44.9973, and both have Ok status.
            p.Add(1, DeviceLogType.TrafficDirection, DeviceDirection.NB);
            p.Add(1, DeviceLogType.Position, 45.0, -73.0);
            p.Add(2, DeviceLogType.Position, 45.0045, -73.0);
            p.Add(3, DeviceLogType.Position, 44.9973, -73.0);
            p.Add(2, DeviceLogType.Status, DeviceState.Ok);
            p.Add(3, DeviceLogType.Status, DeviceState.Ok);

            var result = CreateSandBox().IsInWorkzoneAndDeviceNear("1", ContainerType.Rtms);

            // 0.0045 degrees north is 500 m at bearing 0 (behind a northbound sign), 0.0027 south 300 m.
            Assert.InRange(result.Item1.Item1, 499, 501);
            Assert.InRange(result.Item1.Item2, 299, 301);
            // The second item carries the workzone's SlowOut.
            Assert.Equal(5, result.Item2);
        }

        [Fact]
        public void VmsWithoutATravelDirectionIsNotBetweenOthers()
        {
            foreach (var id in new[] { 1, 2 })
            {
                // Both VMS get an Unset direction and positions one degree of latitude apart.
                _factory.Provider.Add(id, DeviceLogType.TrafficDirection, DeviceDirection.Unset);
                _factory.Provider.Add(id, DeviceLogType.Position, 45.0 + id, -73.0);
            }

            Assert.False(CreateSandBox().IsVmsGeographicallyBetween(new List<object> { "2" }, "1"));
        }

        [Fact]
        public void WorkzonesGroupTheFolderDevicesByDistance()
        {
            // Three radars lie within about 0.22 km of each other. Radar 204 is 0.2 degrees north,
            // about 22 km away.
            var devices = new[] { Rtms(201, 45.0), Rtms(202, 45.0003), Rtms(203, 45.0020), Rtms(204, 45.2) };
            // Only 201 starts with a landmark and only 203 with a milepost.
            devices[0].Landmark = "Exit 12";
            devices[2].MilePost = 10;
            foreach (var d in devices)
                _factory.Provider.Containers[d.Id] = d;
            var aqw = new FakeAqwProvider(_factory.Provider);
            // This sandbox gets no action lists. Its algorithm wraps a provider kept in aqw, so
            // saved changes can be checked.
            var sandBox = new SandBox(_factory.Create(null, 0), null, null, FakeFactory.Signs(), new AqwAlgorithm(aqw), DateTime.Now, DateTime.UtcNow, false);

            var ids = sandBox.GetDevicesInFolder("2");
            var workzones = sandBox.GetWorkzones(ids, 1.0, 0.1, true, true, 203);

            Assert.Equal(new[] { "201", "202", "203", "204" }, ids);
            Assert.Equal(2, workzones.Count);
            // The first workzone starts with 203 alone, then 201 and 202 together at about 0.21
            // km, bearing 180 (south of 203).
            Assert.Equal(new[] { new[] { "203" }, new[] { "201", "202" } }, workzones[0].Select(g => g.Devices.ToArray()));
            Assert.InRange(workzones[0][1].Distance, 0.20, 0.22);
            Assert.InRange(workzones[0][1].Orientation, 179.9, 180.1);
            // Radar 204 is far from the others and forms a second workzone by itself.
            Assert.Equal(new[] { "204" }, workzones[1].Single().Devices);
            // The grape shares its landmark; mileposts run on from the start grape's, in km.
            Assert.Equal("Exit 12", devices[1].Landmark);
            Assert.InRange(devices[0].MilePost.Value, 10.20, 10.21);
            // The fake provider records each saved change as the field name followed by the device
            // id.
            Assert.Contains("Landmark 202", aqw.Saved);
            Assert.Contains("MilePost 204", aqw.Saved);
        }
    }
}
