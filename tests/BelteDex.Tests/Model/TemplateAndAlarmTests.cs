/*
 * Tests three model pieces. VmsTemplate translates font numbers and "[foN]" tags in scripts
 * between the template's own numbering and the server's, in both directions.
 * AlarmSettingEqualityComparer decides when two alarm settings are equal. WorkflowTemplate gives
 * each declared variable a starting value.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.AlarmSettings;
using BelteDex.JamLogic.Model.Comparer;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;

namespace BelteDex.Tests.Model
{
    public class TemplateAndAlarmTests
    {
        [Fact]
        public void VmsTemplateMapsFontsAndScriptsBothWays()
        {
            // Pairs of "font-serverfont" separated by commas: 2→3, 3→5 and 4→5.
            var template = new VmsTemplate { FontMappings = "2-3,3-5,4-5" };
            // Font 2 maps to 3. Font 9 has no pair and falls back to 1.
            Assert.Equal((3, 1), (template.MapFontToServerFont(2), template.MapFontToServerFont(9)));
            // Server font 5 is the target of two pairs and maps back to 3, the font of the first
            // pair. Server font 7 has no pair and gives 1.
            Assert.Equal((3, 1), (template.MapServerFontToFont(5), template.MapServerFontToFont(7)));
            // Tags are matched regardless of case: "[FO3]" becomes "[fo5]". The output tags are
            // lower case, and a bare "[fo]" with no number passes through unchanged.
            Assert.Equal("[fo3]A[fo5]B[fo]C", template.MapScriptToServerScript("[fo2]A[FO3]B[fo]C"));
            Assert.Equal("[fo2]A", template.MapServerScriptToScript("[fo3]A"));
            // A null script gives an empty string, not null.
            Assert.Equal(string.Empty, template.MapScriptToServerScript(null));
            // The server fonts come in pair order with duplicates kept: 5 appears once for each of
            // the two pairs that map to it.
            Assert.Equal(new[] { 3, 5, 5 }, template.GetServerFonts());

            var standard = VmsTemplate.DefaultVmsTemplate;
            // Assert.Same shows that each read of DefaultVmsTemplate returns the same instance.
            Assert.Same(standard, VmsTemplate.DefaultVmsTemplate);
            Assert.Equal((ContainerType.Vms, false), (standard.Type, standard.IsQuickStep));
            Assert.Equal(3, standard.MapFontToServerFont(2));
        }

        [Fact]
        public void AlarmComparerGroupsByTypeDelayListAndThresholds()
        {
            var comparer = new AlarmSettingEqualityComparer();
            // The local factory fixes delay, list and state, so the calls below differ only in
            // SlowTime.
            SlowTrafficAlarmSetting Slow(TimeSpan time) => new() { DelayInMinutes = 5, MailingListId = 2, SlowTrafficState = TravelTimeState.Slow, SlowTime = time };

            Assert.True(comparer.Equals(Slow(TimeSpan.FromMinutes(3)), Slow(TimeSpan.FromMinutes(3))));
            // Equal settings must also hash alike, or a hash-based grouping that uses this
            // comparer would split them.
            Assert.Equal(comparer.GetHashCode(Slow(TimeSpan.FromMinutes(3))), comparer.GetHashCode(Slow(TimeSpan.FromMinutes(3))));
            Assert.False(comparer.Equals(Slow(TimeSpan.FromMinutes(3)), Slow(TimeSpan.FromMinutes(4))));

            Assert.True(comparer.Equals(new GeoFenceAlarmSetting { Tolerance = 30 }, new GeoFenceAlarmSetting { Tolerance = 30 }));
            Assert.False(comparer.Equals(new GeoFenceAlarmSetting { Tolerance = 30 }, new GeoFenceAlarmSetting { Tolerance = 31 }));
            // The same threshold with a different MailingListId is still unequal.
            Assert.False(comparer.Equals(new LowBatteryAlarmSetting { Threshold = 11.5 }, new LowBatteryAlarmSetting { Threshold = 11.5, MailingListId = 1 }));
            // 1 kilometre and 1000 metres compare equal, although the two distances are set
            // through different unit properties.
            Assert.True(comparer.Equals(new RouteLengthChangedAlarmSetting { Threshold = new DistanceUnit { Kilometers = 1 } },
                                        new RouteLengthChangedAlarmSetting { Threshold = new DistanceUnit { Metres = 1000 } }));
            // Only ThresholdLow differs here, and that is enough to make them unequal.
            Assert.False(comparer.Equals(new TemperatureAlarmSetting { ThresholdLow = -30 }, new TemperatureAlarmSetting { ThresholdLow = -20 }));
            // Other alarm types group by type, delay and list only.
            Assert.True(comparer.Equals(new DeviceOffAlarmSetting(), new DeviceOffAlarmSetting()));
            // Two alarm types that each have no settings of their own are still unequal.
            Assert.False(comparer.Equals(new DeviceOffAlarmSetting(), new LampDefectAlarmSetting()));
            // A null second argument returns false instead of throwing.
            Assert.False(comparer.Equals(new DeviceOffAlarmSetting(), null));
        }

        [Fact]
        public void WorkflowParametersStartAtZeroOrTheTypesDefault()
        {
            // Parameter is keyed by variable name. The Type string "Vms" and the .NET full name of
            // DateTime lead to different starting values.
            var template = new WorkflowTemplate { WorkflowTemplateVariable = [new() { Name = "sign", Type = "Vms" }, new() { Name = "start", Type = typeof(DateTime).FullName }] };
            // The variable typed "Vms" starts at the integer 0.
            Assert.Equal(0, template.Parameter["sign"]);
            Assert.Equal(default(DateTime), template.Parameter["start"]); // 0 does not convert to a date
        }
    }
}
