namespace BelteDex.JamLogic.Model.TLD;

/// <summary>
/// Each movement is one bit. NotUsed takes bit 0, so SouthWest starts at 2. Pedestrian movements
/// occupy bits 13 to 16.
/// </summary>
[Flags]
public enum TldMovements
{
	None = 0,
	NotUsed = 1,
	SouthWest = 2,
	NorthSouth = 4,
	WestNorth = 8,
	EastWest = 16, // 0x00000010
	NorthEast = 32, // 0x00000020
	SouthNorth = 64, // 0x00000040
	EastSouth = 128, // 0x00000080
	WestEast = 256, // 0x00000100
	SouthEast = 512, // 0x00000200
	NorthWest = 1024, // 0x00000400
	WestSouth = 2048, // 0x00000800
	EastNorth = 4096, // 0x00001000
	PedestrianSouth = 8192, // 0x00002000
	PedestrianNorth = 16384, // 0x00004000
	PedestrianWest = 32768, // 0x00008000
	PedestrianEast = 65536, // 0x00010000
}
