/*
 * Byte precipitation codes 0 to 0x15 (21), mixing kinds such as Rain and Snow with sensor states
 * such as NoCom, Fault and LenDirty in one list; Unset is 0.
 */
namespace BelteDex.JamLogic.Model.Constants
{
	public enum PrecipitationType : byte
	{
		Unset = 0,
		None = 1,
		NoData = 2,
		Yes = 3,
		Rain = 4,
		Snow = 5,
		Mixed = 6,
		Upper = 7,
		Lower = 8,
		Both = 9,
		Light = 0xA,
		LightFreezing = 0xB,
		FreezingRain = 0xC,
		Sleet = 0xD,
		Hail = 0xE,
		LenDirty = 0xF,
		NoCom = 0x10,
		Fault = 0x11,
		Initialized = 0x12,
		Other = 0x13,
		Unidentified = 0x14,
		Frozen = 0x15
	}
}
