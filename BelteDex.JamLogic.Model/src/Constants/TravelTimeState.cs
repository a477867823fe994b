namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Stored as uint. The values rise in the order Ok, Slow, VerySlow, Stopped, InTrouble. The gaps
/// leave room for states in between without renumbering.
/// </summary>
public enum TravelTimeState : uint {
	Unknown = 0,
	Ok = 10,
	Slow = 30,
	VerySlow = 50,
	Stopped = 80,
	InTrouble = 100,
	// The client's congestion colours, error, design default and alert placeholder; set above the
	// rising range.
	CongestionMoving = 200,
	CongestionStopped = 201,
	CongestionQueingDelayRed = 202,
	Err = 203,
	Default = 204,
	LongTimeToNotifyUsers = 205,
}
