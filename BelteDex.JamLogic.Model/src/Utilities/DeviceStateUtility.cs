/*
 * Ranks device states by severity: each single state maps to 3, 2 or 1, and a flag set is ranked
 * by its most severe member, shifted down by one to the range 0 to 2.
 */
using System.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Utilities
{
	public class DeviceStateUtility
	{
		public static int GetSeverityFromFlags(DeviceState state)
		{
			// Example: Error and Photocell give 3-1=2 and 2-1=1, so the result is 2; if GetFlags
			// yields nothing, Max throws on the empty sequence.
			return state.GetFlags().Select(t => GetStateSeverity((DeviceState) t) - 1).Max();
		}

		public static int GetStateSeverity(DeviceState state)
		{
			// Matches exact values only, so a combined flag value falls to the default of 1; pass
			// single flags, as GetSeverityFromFlags does.
			return state switch
			{
				DeviceState.Error or DeviceState.Alarm or DeviceState.ManualAlarm or DeviceState.CommunicationTimeout or DeviceState.Collision or DeviceState.DeviceTimeout or DeviceState.CriticalTemp or DeviceState.InvalidHardware or DeviceState.DisplayOff_PixelErrorThreshold or DeviceState.GateBlocked or DeviceState.Lamp or DeviceState.Message or DeviceState.Controller or DeviceState.MaxRadioRetries or DeviceState.NoSpeed or DeviceState.DisplayOff_DisplayError or DeviceState.GeoFence or DeviceState.DisplayOff_LowPower or DeviceState.DisplayOff_CriticalTemperature or DeviceState.MasterAlarm or DeviceState.Intrusion => 3,
				DeviceState.ClimateControlSystem or DeviceState.Photocell or DeviceState.WarningTemp or DeviceState.Humidity or DeviceState.AttachedDevice or DeviceState.TimeZoneError or DeviceState.MailError or DeviceState.GpsError or DeviceState.LowBattery or DeviceState.NoSpeedInDirection or DeviceState.NoSpeedInLane or DeviceState.BearingError or DeviceState.DisplayOff_SignPositionDown or DeviceState.DisplayOff_DisplaySwitch or DeviceState.DisplayOff_Io or DeviceState.Power or DeviceState.Pixel or DeviceState.OpenDoor or DeviceState.IncompleteRoute or DeviceState.DrumRotorSign or DeviceState.ControllerUpdateRequired => 2,
				_ => 1,
			};
		}
	}
}
