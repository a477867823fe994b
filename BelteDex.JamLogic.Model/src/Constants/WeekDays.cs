/*
 * Days of the week as bits that can be combined, with Sunday lowest. For example, Monday | Friday
 * is 2 + 32 = 34.
 */
namespace BelteDex.JamLogic.Model.Constants;

using System;

[Flags]
public enum WeekDays {
	None = 0,
	Sunday = 1,
	Monday = 2,
	Tuesday = 4,
	Wednesday = 8,
	Thursday = 16, // 0x00000010
	Friday = 32, // 0x00000020
	Saturday = 64 // 0x00000040
}
