namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Online is zero, so the default is Online.
/// </summary>
public enum ConnectivityType
{
	Online = 0,
	Virtual,
	Offline,
	Suspended,
	Push,
	AtSpeed,
	Unknown,
	None
}

/// <summary>
/// Used as a state machine. ToLock and ToUnlock are requested states that lead to Locked and
/// Unlocked.
/// </summary>
public enum ConsignmentStatus
{
	/// <summary>
	/// If a device is offline the device consignment state cannot be determined. 
	/// It could be locked or unlocked. It could also be the case that 
	/// no querying has been done to confirm or change device consignment status.
	/// Device consignment status can only be determined when it is online. 
	/// When it is this variable can be changed.
	/// </summary>
	NA,
	/// <summary>
	/// Implicit numbering: NA is 0, ToLock 1, Locked 2, ToUnlock 3, Unlocked 4.
	/// </summary>
	ToLock,
	Locked,
	ToUnlock,
	Unlocked,
	Unupported
}
