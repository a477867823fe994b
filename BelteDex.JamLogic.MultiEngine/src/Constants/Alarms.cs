/*
 * Bit flags for eight alarms, one bit each, so values combine with bitwise OR.
 */
namespace BelteDex.JamLogic.MultiEngine.Constants
{
    [System.Flags]
	public enum Alarms
	{
        None = 0,
        Alarm1 = 1,
        Alarm2 = 2,
        Alarm3 = 4,
        Alarm4 = 8,
        Alarm5 = 16,
        Alarm6 = 32,
        Alarm7 = 64,
        Alarm8 = 128,
	}
}
