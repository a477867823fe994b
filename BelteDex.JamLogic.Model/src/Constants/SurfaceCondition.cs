namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Stored in a byte. Values 1 through 14 follow NTCIP 1204; Error (15) and 16 through 24 extend
/// that range.
/// </summary>
public enum SurfaceCondition : byte {
	Unset = 0,
	ComInit = 1,
	ComFail = 2,
	NoReport = 3,
	Dry = 4,
	Wet = 5,
	SnowIceWatch = 6,
	ChemicalWet = 7,
	Slush = 8,
	SnowIceWarning = 9,
	Damp = 10,
	Frost = 11,
	WetBelowFreezing = 12,
	WetAboveFreezing = 13,
	Other = 14,
	
	/// <summary>
	/// This value is not defined in NTCIP 1204, but may be set by the TMG
	/// </summary>
	Error = 15,
	TraceMoisture = 16,
	ChemicallyWet = 17,
	IceWarning = 18,
	IceWatch = 19,
	SnowWarning = 20,
	SnowWatch = 21,
	Absorption = 22,
	Dew = 23,
	AbsorptionAtDewpoint = 24
}
