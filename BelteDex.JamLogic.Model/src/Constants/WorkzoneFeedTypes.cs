/*
 * Work zone feed formats, numbered one after another from 0 to 9.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum WorkzoneFeedTypes {
	BelteDex = 0,
	PerJob = 1,
	Odot = 2,
	GTASigns = 3,
	GTAInfos = 4,
	AB511 = 5,
	TxDot = 6,
	IOWASabp = 7,
	WZDx = 8,
	WZDxSwzDeviceFeed = 9,
}
