/*
 * Component kinds with explicit numbers in three bands: 1 to 56, 100 to 219, and 300 to 402, with
 * gaps between the bands. Most entries in the first two bands step by five. No member is zero, so
 * default(ComponentType) has no name.
 */
using System.Diagnostics.CodeAnalysis;

namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// The real Component types
/// </summary>
public enum ComponentType
{
	Afad = 1,
	MFIv1 = 5,
	MFIv2 = 6,
	MFIv3 = 7,
	QuickStep = 10,
	ResetBox = 15,
	SignCore = 20,
	SpeedTrailer = 25,
	SpeedMac = 30,
	TLD = 35,
	UsbRadarDataLogger = 40,
	VTouch = 45,
	WorkzoneMarker = 55,
	WorkerVest = 56,

	/// <summary>
	/// This band runs from 100 to 219; entries that share a tens digit, such as 130 to 138, are
	/// numbered one apart.
	/// </summary>
	ADDCO = 100,
	Axis = 105,
	BrickElectricBEM104 = 110,
	CampbellScientificCR310 = 111,
	Daktronics = 115,
	EnviroTech = 120,
	EnvironmentCanada = 121,
	GESPAC = 122,
	HoustonPD300 = 130,
	HoustonDC310 = 131,
	HoustonDR500 = 132,
	HoustonDR600 = 133,
	HoustonDR1500 = 134,
	HoustonSpeedLane = 135,
	HoustonSpeedLanePro = 136,
	HoustonSS300 = 137,
	HoustonSS400 = 138,
	ISSG4 = 140,
	ISSSX300 = 141,
	MorningStarCorporation = 150,
	NationalControlDevices = 151,
	Ortana = 155,
	PSC = 160,
	SES = 165,
	Signel = 170,
	SolarTech = 175,
	Wanc = 180,
	Wavetronix = 185,
	WebRelay = 190,
	WorkAreaProtection = 195,
	Digi = 200,
	Quectel = 210,
	CypressChameleon = 215,
	SierraWireless = 216,
	MicroHard = 217,
	BeltedexModem = 218,
	VmModem = 219,

	SolarRegulator = 300,
	CommCard = 305,
	AccessoryCard = 310,
	LanternCard = 320,
	ManualControlRemote = 321,
	SAMA5 = 400,
	TS7390 = 401,
	TS7400V2 = 402,
}
