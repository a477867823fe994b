/*
 * Message source modes numbered 0 to 16 and then 20 for SesReset, leaving 17 to 19 without names;
 * an unset field reads as Undefined (0).
 */
namespace BelteDex.JamLogic.Model.Constants
{
	public enum DmsMsgSourceMode
	{
		Undefined = 0,
		Other = 1,
		Local = 2,
		External = 3,
		OtherCom1 = 4,
		OtherCom2 = 5,
		OtherCom3 = 6,
		OtherCom4 = 7,
		Central = 8,
		TimebasedScheduler = 9,
		PowerRecovery = 10,
		Reset = 11,
		CommLoss = 12,
		PowerLoss = 13,
		EndDuration = 14,
		Event = 15,
		CriticalTemperature = 16,
		SesReset = 20
	}
}
