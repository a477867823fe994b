namespace BelteDex.JamLogic.Model.Security.Rights;

/// <summary>
/// All is 0x7FFFFFFF, which sets every bit below 31 and covers each listed right. Bits 2 to 7 are
/// unassigned.
/// </summary>
[Flags]
public enum ContainerBaseRights : long
{
	Unknown = 0,                      // 0x00000000
	Read = 1,                         // 0x00000001
	Write = 2,                        // 0x00000002
	Delete = 4,                       // 0x00000004
	GetStatus = 256,                  // 0x00000100
	GetTimeZoneAndDateTime = 512,     // 0x00000200
	ViewStatistics = 1024,            // 0x00000400
	Restart = 2048,                   // 0x00000800
	Configure = 4096,                 // 0x00001000
	SetSecurity = 8192,               // 0x00002000
	GetModemInformations = 32768,     // 0x00008000
	SetTimeZoneAndDateTime = 65536,   // 0x00010000
	ReadAutomate = 268435456,         // 0x10000000
	SaveAutomate = 536870912,         // 0x20000000
	PauseAutomate = 1073741824,       // 0x40000000
	/// <summary>
	/// A long type, but All stops at bit 30. Rights placed at bit 31 or above are not included in
	/// All.
	/// </summary>
	All = 2147483647                  // 0x7FFFFFFF
}
