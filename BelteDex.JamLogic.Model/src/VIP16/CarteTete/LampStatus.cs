namespace BelteDex.JamLogic.Model.VIP16.CarteTete;

/// <summary>
/// For the Short members, the hex digits match the name: Short12 is 0x12 and Short34 is 0x34.
/// </summary>
public enum LampStatus
{
	Ok = 0,
	AlwaysOff = 1,
	AlwaysOn = 2,
	Short12 = 18, // 0x00000012
	Short13 = 19, // 0x00000013
	Short14 = 20, // 0x00000014
	Short23 = 35, // 0x00000023
	Short24 = 36, // 0x00000024
	Short34 = 52, // 0x00000034
}
