namespace BelteDex.JamLogic.Model.TLD;

/// <summary>
/// Four groups of four bits: detectors at 0x000F, preemptions at 0x00F0, pedestrians at 0x0F00 and
/// manual at 0xF000. A unit's number n within a group is bit (n-1).
/// </summary>
[Flags]
public enum TldActuators
{
	None = 0,
	Detector1 = 1,
	Detector2 = 2,
	Detector3 = 4,
	Detector4 = 8,
	Preemption1 = 16, // 0x00000010
	Preemption2 = 32, // 0x00000020
	Preemption3 = 64, // 0x00000040
	Preemption4 = 128, // 0x00000080
	Pedestrian1 = 256, // 0x00000100
	Pedestrian2 = 512, // 0x00000200
	Pedestrian3 = 1024, // 0x00000400
	Pedestrian4 = 2048, // 0x00000800
	Manual1 = 4096, // 0x00001000
	Manual2 = 8192, // 0x00002000
	Manual3 = 16384, // 0x00004000
	Manual4 = 32768, // 0x00008000
}
