/*
 * Tests the static rules in DeviceUtility and DeviceStateUtility. These cover merging an
 * auto-detect result into a configured device, which devices support virtual mode and which
 * alarms, mapping lane directions and ordering devices along a direction, and road-name parity.
 * They also cover version parsing, component support decided by the software module's model
 * string, and severity from state flags. Devices are built with only the properties each rule
 * reads.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.JamLogic.Model.Utilities;

namespace BelteDex.Tests.Model
{
    public class DeviceUtilityTests
    {
        /// <summary>
        /// Builds a sign device whose network setting carries only the given protocol flags.
        /// </summary>
        private static VmsDevice Vms(ProtocolTypes protocol) =>
            new() { CommunicationSetting = new NetworkCommunicationSetting { TypeOfProtocol = protocol } };

        [Fact]
        public void AutoDetectResultIsMergedIntoTheConfiguredDevice()
        {
            // The configured device starts with hybrid mode set and without the push flag, and is
            // marked as able to push.
            var original = Vms(ProtocolTypes.Vip16 | ProtocolTypes.HybridMode);
            original.Template = new VmsTemplate { Name = "Sp0" };
            original.Position = new GpsPosition { Latitude = 45, Longitude = -73 };
            original.CanSupportVipPush = true;
            var detected = new VmsDevice
            {
                Template = new VmsTemplate { Name = "Detected" },
                SerialNumber = "SN1",
                Position = new GpsPosition(),
                PushOptions = new PushOptions { ForcePushVmsActif = true },
                MultiParameters = new MultiParameters { Id = 7 },
                Module = new List<Module> { new() { Type = ModuleType.Software, Make = "BELTEDEX", Model = "TMG - APC6042F,2.196.0" } },
            };

            // The merge returns the configured instance itself: its template name is kept and the
            // detected serial number is taken.
            var merged = DeviceUtility.FillPropertiesFromAutoDetectResult(original, detected);

            Assert.Same(original, merged);
            Assert.Equal("Sp0", merged.Template.Name);
            Assert.Equal("SN1", merged.SerialNumber);
            // The detected device cannot do hybrid mode, so the flag is dropped; the device can
            // push, so push is turned on.
            Assert.True(merged.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.VipPush));
            Assert.False(merged.CommunicationSetting.TypeOfProtocol.HasFlag(ProtocolTypes.HybridMode));
            Assert.Null(merged.Position); // 0,0 means no fix
            Assert.True(merged.PushOptions.ForcePushVmsActif);
            var multi = ((VmsDevice)merged).MultiParameters;
            // The detected device's multi-parameters are copied rather than shared, and the copy
            // keeps Id 7.
            Assert.NotSame(detected.MultiParameters, multi);
            Assert.Equal(7, multi.Id);
            // The detected software module has model version 2.196.0, which meets the component
            // rule tested below, so the merged device supports the components.
            Assert.True(merged.SupportVtouchComponents());

            // Merging a result of a different device type throws.
            Assert.Throws<Exception>(() => DeviceUtility.FillPropertiesFromAutoDetectResult(original, new RouteDevice()));
        }

        [Fact]
        public void DeviceRulesDecideSupportValidityDirectionAndOrder()
        {
            // Virtual support follows the protocol: Vip16 qualifies, SierraWireless does not, and
            // a route device never does.
            Assert.True(DeviceUtility.SupportVirtual(Vms(ProtocolTypes.Vip16)));
            Assert.False(DeviceUtility.SupportVirtual(Vms(ProtocolTypes.SierraWireless)));
            Assert.False(DeviceUtility.SupportVirtual(new RouteDevice()));

            var vms = Vms(ProtocolTypes.Vip16);
            // A defective-pixel alarm applies to this sign, while dashcam and device-off alarms do
            // not. A geofence alarm needs a GPS source, and a null device is never valid.
            Assert.True(DeviceUtility.IsAlarmValid(vms, AlarmType.DefectivePixel));
            Assert.False(DeviceUtility.IsAlarmValid(vms, AlarmType.DashcamVideo));
            Assert.False(DeviceUtility.IsAlarmValid(vms, AlarmType.DeviceOff));
            vms.CommunicationSetting.GpsSourceType = GpsSourceTypes.None;
            Assert.False(DeviceUtility.IsAlarmValid(vms, AlarmType.GeoFence));
            vms.CommunicationSetting.GpsSourceType = GpsSourceTypes.Device;
            Assert.True(DeviceUtility.IsAlarmValid(vms, AlarmType.GeoFence));
            Assert.False(DeviceUtility.IsAlarmValid(null, AlarmType.GeoFence));

            Assert.Equal(DeviceDirection.WB, DeviceUtility.ConvertLaneDirection(LaneDirection.WB));
            Assert.Equal(DeviceDirection.Unset, DeviceUtility.ConvertLaneDirection(LaneDirection.Unset));

            var south = new VmsDevice { Position = new GpsPosition { Latitude = 40, Longitude = -70 } };
            var north = new VmsDevice { Position = new GpsPosition { Latitude = 41, Longitude = -71 } };
            // Northbound orders by rising latitude, so south at 40 comes before north at 41.
            Assert.Equal(new Device[] { south, north }, DeviceUtility.ReorderDevices(DeviceDirection.NB, new List<Device> { north, south }));
            // Eastbound orders by rising longitude, so north at -71 comes before south at -70.
            // Unset gives null.
            Assert.Equal(new Device[] { north, south }, DeviceUtility.ReorderDevices(DeviceDirection.EB, new List<Device> { south, north }));
            Assert.Null(DeviceUtility.ReorderDevices(DeviceDirection.Unset, new List<Device> { north }));
        }

        [Fact]
        public void RoadParityAndVersionRules()
        {
            var us = new GpsPosition { Latitude = 40, Longitude = -100 };
            // At this position, an even route number reads as east-west and an odd one does not.
            // Passing a residential road type gives null.
            Assert.True(DeviceUtility.RoadNameIsEastWest("I-80", us));
            Assert.False(DeviceUtility.RoadNameIsEastWest("I-81", us));
            Assert.Null(DeviceUtility.RoadNameIsEastWest("I-80", us, "residential"));
            // The answer depends on position: at 43,-78 the same name gives null, and at 50,-95
            // Route 10 gives false. A name without a number gives null.
            Assert.Null(DeviceUtility.RoadNameIsEastWest("I-80", new GpsPosition { Latitude = 43, Longitude = -78 }));
            Assert.False(DeviceUtility.RoadNameIsEastWest("Route 10", new GpsPosition { Latitude = 50, Longitude = -95 }));
            Assert.Null(DeviceUtility.RoadNameIsEastWest("Main Street", us));

            // A bare major number gets a minor of 0, and three parts stay three parts.
            Assert.Equal(new Version(3, 0), DeviceUtility.ParseVersion("3"));
            Assert.Equal(new Version(2, 196, 0), DeviceUtility.ParseVersion("2.196.0"));

            // TMG software 2.186 or later (major 2) supports the components; TLD needs 2.196.
            Device With(params string[] models) => new VmsDevice { Module = models.Select(m => new Module { Type = ModuleType.Software, Model = m, Make = "BELTEDEX" }).ToList() };
            Assert.True(With("TMG,2.186.0").SupportVtouchComponents());
            Assert.True(With("TMG - APC6042F,2.196.0.b").SupportVtouchComponents()); // a letter suffix is ignored
            Assert.False(With("TMG,2.185.0").SupportVtouchComponents());
            // Version 3.200.0 does not qualify, so the rule is bound to major version 2.
            Assert.False(With("TMG,3.200.0").SupportVtouchComponents());
            Assert.False(With("TMG TLD,2.190.0").SupportVtouchComponents());
            // A device with no modules has no component support.
            Assert.False(new VmsDevice().SupportVtouchComponents());
        }

        [Fact]
        public void SeverityIsTheWorstFlagLessOne()
        {
            // Ok and Undeployed both give 0 and one low-battery flag gives 1. Adding the lamp flag
            // raises the combined result to 2, the higher of the two.
            Assert.Equal(0, DeviceStateUtility.GetSeverityFromFlags(DeviceState.Ok));
            Assert.Equal(0, DeviceStateUtility.GetSeverityFromFlags(DeviceState.Undeployed));
            Assert.Equal(1, DeviceStateUtility.GetSeverityFromFlags(DeviceState.LowBattery));
            Assert.Equal(2, DeviceStateUtility.GetSeverityFromFlags(DeviceState.LowBattery | DeviceState.Lamp));
            Assert.Equal(3, DeviceStateUtility.GetStateSeverity(DeviceState.Alarm));
        }
    }
}
