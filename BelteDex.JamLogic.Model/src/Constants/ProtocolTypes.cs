using System;
namespace BelteDex.JamLogic.Model.Constants
{
	/// <summary>
	/// Each protocol is one bit, and a device may support several.
	/// </summary>
	[Flags]
	public enum ProtocolTypes
	{
		Unknown = 0,
		Ntcip = 1,
		QuickStep = 2,
		Addco = 4,
		/// <summary>
		/// Bit 3 (0x8) is HybridMode, a mode of a protocol rather than a protocol, so All leaves it
		/// out.
		/// </summary>
		HybridMode = 0x8,
		Houston = 0x10,
		G4 = 0x20,
		Wavetronix = 0x40,
		Rta = 0x80,
		Vip16 = 0x100,
		Awos = 0x200,
		Ortana = 0x400,
		Envirotech = 0x800,
		AuthentifiedUri = 0x1000,
		WebRelay = 0x2000,
		Virtual = 0x4000,
		ModBus = 0x8000,
		Cypress = 0x10000,
		VipPush = 0x20000,
		BrickElectric = 0x40000,
		NCDProXR = 0x80000,
		CampbellScientific = 0x100000,
		SierraWireless = 0x200000,
		FTS360 = 0x400000,
		Mobilicom2_4Ghz = 0x800000,
		ERLogicPro = 0x1000000,
		/// <summary>
		/// 0x7FFFF7 sets bits 0-22 except bit 3 (HybridMode). It covers every protocol through FTS360, so it
		/// must be widened when a higher bit is added.
		/// </summary>
		All = 0x7FFFF7
	}
}
