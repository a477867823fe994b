/*
 * Format categories numbered 0 to 6, from Hour to TravelTime.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
	public enum MultiFormatType
	{
		Hour = 0,
		Date = 1,
		Temperature = 2,
		Radar = 3,
		ServerVariable = 4,
		Countdown = 5,
		TravelTime = 6,
	}
}
