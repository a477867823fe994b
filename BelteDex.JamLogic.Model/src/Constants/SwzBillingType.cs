namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// The numbers are explicit, so reordering members keeps their meaning. Free is 0, which makes it
/// the default for an unset field.
/// </summary>
public enum SwzBillingType {
	
	/// <summary>
	/// No charge associated.
	/// </summary>
	Free = 0,
	
	/// <summary>
	/// One-time payment to use a device.
	/// </summary>
	LumpSum = 1,
	
	/// <summary>
	/// Device has a fixed subscription.
	/// </summary>
	Monthly = 2,
	
	/// <summary>
	/// Users are billed by day.
	/// </summary>
	Daily = 3,
	
	/// <summary>
	/// Devices are billed by the minute.
	/// </summary>
	Minute = 4
}
