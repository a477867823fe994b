/*
 * Beacon layouts numbered implicitly 1 to 13, starting from Other, so inserting a member renumbers
 * every later member.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DmsBeaconType
{
	Other = 1,
	None,
	OneBeacon,
	TwoBeaconSyncFlash,
	TwoBeaconOppFlash,
	FourBeaconSyncFlash,
	FourBeaconAltRowFlash,
	FourBeaconAltColumnFlash,
	FourBeconAltDiagonalFlash,
	FourBeaconNoSynchFlash,
	OneBeaconStrobe,
	TwoBeaconStrobe,
	FourBeaconStrobe
}
