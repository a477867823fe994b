/*
 * These are the Fx codes that FormatBuffer.GetFieldString switches on. It has no case for
 * ServerVariable or for RouteTime, which is int.MaxValue.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum MultiFormatSubType
	{
		Hour12 = 1,
		Hour24 = 2,
		TemperatureCelsius = 3,
		TemperatureFahrenheit = 4,
		RadarKmH = 5,
		RadarMpH = 6,
		DateDayOfWeek = 7,
		DateDayOfMonth = 8,
		DateMonth = 9,
		DateYear2Digits = 10,
		DateYear4Digits = 11,
		Hour12AmPmMaj = 12,
		Hour12AmPmMin = 13,
		ServerVariable = 20,
		CountdownDays = 53,
		CountdownHours = 54,
		CountdownMinutes = 55,
		CountdownSeconds = 56,
		RouteTime = int.MaxValue,
	}
}
