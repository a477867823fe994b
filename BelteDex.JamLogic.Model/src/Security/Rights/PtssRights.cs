/*
 * Rights bits. All is 0x7FFFFFFF, which sets every one of the low 31 bits.
 */
namespace BelteDex.JamLogic.Model.Security.Rights;

[Flags]
public enum PtssRights : long
{
	SendPhasePlan = 1,
	SendSchedule = 2,
	Activator = 4,
	SetupSmtpAlarm = 8,
	All = 2147483647, // 0x7FFFFFFF
}
