/*
 * Checks the DeviceLogTypes catalogue, which maps a container type, and for input devices an input
 * kind, to log channels with their sub-kinds and converters. The tests read channels, converters
 * and the default view, and round-trip sub-kinds through their stored and string forms. The last
 * test scans every container type with kinds null and 0 to 19, requiring each default channel to
 * exist in a catalogue row and no row to repeat.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Converters;

namespace BelteDex.Tests.Model
{
    public class DeviceLogTypesTests
    {
        [Fact]
        public void CatalogueGivesChannelsDefaultsConvertersAndSubTypeText()
        {
            var weather = DeviceLogTypes.GetDeviceTypes(ContainerType.WeatherStation);
            // Sub-kinds keep catalogue order: wind average comes before wind gust.
            Assert.Equal(new object[] { SpeedLogType.WindAvg, SpeedLogType.WindGust }, weather[DeviceLogType.Speed].Select(s => s.SubType));
            Assert.IsType<TemperatureConverter>(DeviceLogTypes.GetConverter(ContainerType.WeatherStation, null, DeviceLogType.Temperature));
            // The converter is chosen by log type: temperature channels get the temperature
            // converter and radar speed gets the speed converter.
            Assert.IsType<SpeedConverter>(DeviceLogTypes.GetConverter(ContainerType.Rtms, null, DeviceLogType.RadarSpeed));

            // Input devices are split by their input kind.
            Assert.Contains(DeviceLogType.RadarSpeed, DeviceLogTypes.GetDeviceTypes(ContainerType.SegmentInputDevice, 6).Keys);
            // Kind 6 has a radar speed channel and kind 4 does not. A folder has no catalogue
            // entry and gives null.
            Assert.DoesNotContain(DeviceLogType.RadarSpeed, DeviceLogTypes.GetDeviceTypes(ContainerType.SegmentInputDevice, 4).Keys);
            Assert.Null(DeviceLogTypes.GetDeviceTypes(ContainerType.Folder));

            // The default view keeps only the default channels, with the default sub-kinds.
            var view = DeviceLogTypes.GetDefaultDeviceTypesView(new WeatherStationDevice());
            // Temperature has a converter for weather stations but is not a default channel, so
            // the view leaves it out.
            Assert.DoesNotContain(DeviceLogType.Temperature, view.Keys);
            Assert.Equal(new object[] { MeasurementLogType.WaterLevel, MeasurementLogType.PrecipitationAccumulation },
                view[DeviceLogType.Measurement].Select(s => s.SubType));
            Assert.Equal(RadarLogType.Speed, DeviceLogTypes.GetDeviceLogSubTypes(ContainerType.Rtms, DeviceLogType.RadarSpeed).Single().SubType);

            // SerializeSubType yields two stored parts that GetSubType turns back into the enum
            // value. Without the first part nothing is resolved.
            var stored = DeviceLogTypes.SerializeSubType(TemperatureLogType.Cabinet);
            Assert.Equal(TemperatureLogType.Cabinet, DeviceLogTypes.GetSubType(stored.First, stored.Second));
            Assert.Null(DeviceLogTypes.GetSubType(null, stored.Second));
            Assert.Equal(MeasurementLogType.WaterLevel, DeviceLogTypes.GetSubTypeFromString(DeviceLogType.Measurement, "WaterLevel"));
            // Each entry pairs a number with the full name of the sub-kind's enum type, and
            // entries are joined by semicolons. The enum values themselves do not appear.
            Assert.Equal($"1:{typeof(TemperatureLogType).FullName};3:{typeof(MeasurementLogType).FullName}",
                DeviceLogTypes.FormatSubTypesForGraph(new object[] { TemperatureLogType.Cabinet, MeasurementLogType.PrecipitationAccumulation }));
        }

        // Input kinds are split over rows; the sub-kinds come from a row of the device type that
        // holds the log type.
        [Fact]
        public void LogSubTypesComeFromTheRowHoldingTheLogType()
        {
            Assert.Equal(DeviceLogTypes.GetDeviceTypes(ContainerType.Input, 4)[DeviceLogType.TravelTime],
                DeviceLogTypes.GetDeviceLogSubTypes(ContainerType.Input, DeviceLogType.TravelTime));
        }

        [Fact]
        public void EveryDefaultChannelResolvesInTheCatalogueAndNoRowRepeats()
        {
            var rows = DeviceLogTypes.GetAllLogTypesRows().ToList();
            // The rows are unique when the count of distinct device type and communication
            // sub-type pairs equals the row count.
            Assert.Equal(rows.Count, rows.Select(r => (r.DeviceType, r.CommunicationSubType)).Distinct().Count());

            // Kinds cover null plus 0 to 19. Combinations with no defaults are skipped, so only
            // those that declare defaults are checked.
            var kinds = new byte?[] { null }.Concat(Enumerable.Range(0, 20).Select(i => (byte?)i));
            foreach (ContainerType type in Enum.GetValues(typeof(ContainerType)))
            foreach (var kind in kinds)
            {
                var defaults = DeviceLogTypes.GetDeviceDefaultType(type, kind).ToList();
                if (defaults.Count == 0)
                    continue;
                var channels = DeviceLogTypes.GetDeviceTypes(type, kind);
                Assert.True(channels != null, $"{type}/{kind} has defaults but no catalogue row");
                foreach (var d in defaults)
                {
                    Assert.True(channels.ContainsKey(d.First), $"{type}/{kind} lacks {d.First}");
                    // A default without a sub-kind only needs its channel to exist.
                    Assert.True(d.Second == null || channels[d.First].Any(s => d.Second.Equals(s.SubType)), $"{type}/{kind} lacks {d.First}/{d.Second}");
                }
            }
        }
    }
}
