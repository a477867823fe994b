/*
 * Afad command codes stored in a ushort, running 257 to 261 and then 267.
 */
namespace BelteDex.JamLogic.Model.VIP16.Afad;

public enum Commands : ushort
{
	GetStatus = 257,
	GetModules = 258,
	GetRadioStats = 259,
	GetLampStatus = 260,
	GetHardwareOptions = 261,
	GetGpsPosition = 267,
}
