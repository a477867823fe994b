namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Closest is 0, so a design with no selection falls back to the nearest device.
/// </summary>
public enum SwzDesignSensorSelection {
	/// <summary>
	/// Use the closest device to the planned device.
	/// </summary>
	Closest = 0,
	
	/// <summary>
	/// Activate the planned device if any of the specified sensors meet the expression requirements.
	/// </summary>
	Any = 1,
	
	/// <summary>
	/// Activate the planned device only if all the specified sensors meet the expression requirements.
	/// </summary>
	All = 2
}
