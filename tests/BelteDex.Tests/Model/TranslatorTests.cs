/*
 * Tests the text builders for the user interface. EnumTranslator localizes device state flags and
 * converts slow-traffic states to text and back. InformativeStringBuilder describes automates,
 * pending push commands and compass bearings. Expected texts are built with Text(key), so the
 * tests hold for whatever the localized strings are.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Translator;
using static BelteDex.Tests.Model.ModelTestSupport;

namespace BelteDex.Tests.Model
{
    public class TranslatorTests
    {
        [Fact]
        public void EnumTranslatorJoinsFlagTextsAndRoundTripsSlowTraffic()
        {
            // DeviceState.Ok alone gives the plain "OK" text.
            Assert.Equal(Text("OK"), EnumTranslator.LocalizeDeviceState(DeviceState.Ok));
            // Texts come in numeric flag order, whatever order the flags are given in.
            var lamp = EnumTranslator.LocalizeDeviceState(DeviceState.Lamp);
            var battery = EnumTranslator.LocalizeDeviceState(DeviceState.LowBattery);
            // Which text comes first is worked out from the two flags' numeric values, so the test
            // holds whichever flag is lower.
            var first = (long)DeviceState.Lamp < (long)DeviceState.LowBattery ? lamp : battery;
            var second = first == lamp ? battery : lamp;
            // The combined flags are written high flag first here. The result must still be the
            // two single texts, in numeric order, joined by ", ".
            Assert.Equal($"{first}, {second}", EnumTranslator.LocalizeDeviceState(DeviceState.LowBattery | DeviceState.Lamp));
            Assert.Equal(Text("LampError"), lamp);

            // Converting a state to text and back gives the same state.
            Assert.Equal(TravelTimeState.Slow, EnumTranslator.LocalizeSlowTrafficToTt(EnumTranslator.LocalizeSlowTrafficToString(TravelTimeState.Slow)));
            // Text that matches no state gives Unknown instead of throwing.
            Assert.Equal(TravelTimeState.Unknown, EnumTranslator.LocalizeSlowTrafficToTt("stopped"));
            // Unknown converts to an empty string.
            Assert.Equal(string.Empty, EnumTranslator.LocalizeSlowTrafficToString(TravelTimeState.Unknown));
        }

        [Fact]
        public void InformativeStringsDescribeAutomatesCommandsAndBearings()
        {
            var device = new VmsDevice
            {
                Automates = new List<Automate> { new() { Type = TaskType.GetBearing, Seconds = 90061, PeriodOfDay = PeriodOfDay.Night } },
            };
            Assert.True(InformativeStringBuilder.CanShowAutomateString(device));
            // The text is the task name, then "every", then each unit as count followed by label,
            // then the tooltip for the period of day, all separated by single spaces.
            Assert.Equal($"{Text("GetBearing")} {Text("EveryMin")} 1 {Text("Days")} 1 {Text("Hours")} 1 {Text("Minutes")} 1 {Text("Seconds")} {Text("PeriodOfDay_Night_Tooltip")}",
                InformativeStringBuilder.GetAutomateString(device));

            // A push device with a heartbeat but no automates can still show it.
            var push = new VmsDevice
            {
                CommunicationSetting = new NetworkCommunicationSetting { Connectivity = ConnectivityType.Push },
                PushOptions = new PushOptions { HbFrequency = 0, HbOverride = 15 },
            };
            // HbOverride alone is enough, even though HbFrequency is 0.
            Assert.True(InformativeStringBuilder.CanShowAutomateString(push));
            push.PushOptions.HbOverride = 0;
            // With both heartbeat values at 0 and no automates, there is nothing to show.
            Assert.False(InformativeStringBuilder.CanShowAutomateString(push));

            // Each pending command is on its own line. Congestion comes first although the flags
            // are written the other way, so the order comes from the builder, not from the
            // argument.
            Assert.Equal(Text("UpdateCongestionLevelConditions") + Environment.NewLine + Text("UpdateHbFrequency"),
                InformativeStringBuilder.GetPendingCmd(PushCommandStatus.UpdateHbFrequency | PushCommandStatus.UpdateCongestionLevelConditions));

            // Quadrant bearings are measured from north or south toward east or west: 135° is 45°
            // short of south (180°), toward east.
            Assert.Equal("S 45° E", InformativeStringBuilder.LocalizeCompassQuadrantBearingDirection(135));
            // 300° is 60° short of north (360°), toward west. Here the west letter comes from the
            // localized "ShortWest", while the 135° case expects a literal "E".
            Assert.Equal($"N 60° {Text("ShortWest")}", InformativeStringBuilder.LocalizeCompassQuadrantBearingDirection(300));
            // A bearing above 360° gives an empty string.
            Assert.Equal(string.Empty, InformativeStringBuilder.LocalizeCompassQuadrantBearingDirection(400));
        }
    }
}
