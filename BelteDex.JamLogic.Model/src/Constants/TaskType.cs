/*
 * Kinds of task, numbered in spaced blocks so that related commands share a range of values.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TaskType {
	All = 0,
	GetStatus = 1,
	GetModemInformations = 2,
	MigrateVpnSylavio = 3,
	/// <summary>
	/// Sign message commands occupy 10 to 13.
	/// </summary>
	SendMessage = 10,
	ReceiveMessage = 11,
	ActivateMessage = 12,
	BlankSign = 13,
	AutoDetectDevice = 20,
	/// <summary>
	/// Graphic transfer commands occupy 30 and 31.
	/// </summary>
	SendGraphic = 30,
	ReceiveGraphic = 31,
	/// <summary>
	/// Default message parameters and control parameters occupy 40 to 44.
	/// </summary>
	SetDefaultMessageParameters = 40,
	GetDefaultMessageParameters = 41,
	GetControlParams = 42,
	SetControlParams = 43,
	RestartController = 44,
	/// <summary>
	/// Sign hardware tests and brightness commands occupy 50 to 58.
	/// </summary>
	PixelTest = 50,
	ClimateControlTest = 51,
	LightSensorsTest = 52,
	HumiditySensorsTest = 53,
	TemperatureSensorsTest = 54,
	PowerStatusTest = 55,
	FanStatusTest = 56,
	GetBrightness = 57,
	SetBrightness = 58,
	/// <summary>
	/// Maintenance and setup commands run from 100 to 116, with no members at 112 to 114.
	/// </summary>
	Maintenance = 100,
	SetCommunityNames = 101,
	SetupSmtp = 102,
	GetSetupSmtp = 103,
	GetDateTime = 104,
	SetDateTime = 105,
	GetRadarSetup = 106,
	SendDbsPassword = 107,
	GetDbsTimeLeft = 108,
	SetAllLocalUserAccounts = 109,
	SendPhasePlan = 110,
	GetCommunityNames = 111,
	SendScheduled = 115,
	SendScheduledList = 116,
	/// <summary>
	/// Traffic light schedules take 120 and 121, and the log takes 130.
	/// </summary>
	SendTrafficLightSchedule = 120,
	ActivateVmsSchedule = 121,
	ReceiveTrafficLightLog = 130,
	//deprecated: VIP15.2 temporary hack to get GPS
	ReceiveGpsData = 140,
	/// <summary>
	/// Event log configuration and retrieval occupy 141 to 144.
	/// </summary>
	GetEventLogConfigs = 141,
	SetEventLogConfigs = 142,
	GetEventLogs = 143,
	ClearEventLogs = 144,
	ReceiveTrafficLightIntersection = 150,
	/// <summary>
	/// Radar setup and log commands take 160 and 161, and travel time and radar data take 200 to
	/// 206.
	/// </summary>
	SetupRadar = 160,
	DownloadRadarLogs = 161,
	EstimateTravelTime = 200,
	ImportUsbRadarLogs = 204,
	InitRadarStatistics = 206,
	/// <summary>
	/// Radar power, reset box, regulator and speed trailer commands run from 300 to 318.
	/// </summary>
	RadarPowerOverride = 300,
	GetResetBoxInfos = 309,
	RebootResetBox = 310,
	GetResetBoxSetup = 312,
	SetupResetBox = 313,
	GetStatusRegulator = 314,
	GetSpeedTrailerStatus = 317,
	SetSpeedTrailerTriggers = 318,
	DelayedActivation = 340,
	GetSignalStrength = 350,
	/// <summary>
	/// Firmware, remote file and component update commands occupy 400 to 409.
	/// </summary>
	UpdateTmgFirmware = 400,
	SetRemoteNotificationAddr = 401,
	GetFilesOfDirectoryTmg = 402,
	DownloadFileTmg = 403,
	UploadFileTmg = 404,
	DeleteFileTmg = 405,
	UpdateVtouchComponent = 406,
	UpdateVipComponent = 407,
	RefreshVtouchComponent = 408,
	UpdateBelteDexModem = 409,
	GetDisplayInfo = 500,
	GetAfadDetails = 600,
	GetDadDetails = 650,
	SetDadActive = 651,
	SetDadConfig = 652,
	SendAlert = 1000,
	ReadDigiSensoryVmsFeed = 1100,
	/// <summary>
	/// Raw protocol queries and a folder lookup sit in the 9000 block.
	/// </summary>
	SnmpQuery = 9001,
	RciQuery = 9002,
	GetGroupedDevicesInAqwFolder = 9003,

	/// <summary>
	/// Commands in the 10000 block are numbered one after another up to 10013, skipping 10011.
	/// Later entries jump by 50 or 100.
	/// </summary>
	GetHarStatus = 10000,
	ActivateHarAudio = 10001,
	GetBearing = 10002,
	GetVisibility = 10003,
	UploadMessageLibrary = 10004,
	SendTld2014PhasePlan = 10005,
	GetTldStatus = 10006,
	GetTrafficStatistics = 10007,
	ActivateAnimation = 10008,
	GetTldPhasePlan = 10009,
	GetTldAllPhasePlans = 10010,
	GetRoutePath = 10012,
	GetRouteStatistics = 10013,
	GetDatex2Locations = 10050,  //Obsolete
	TurnOnOffLight = 10100,

	ConfigurePhotoRadar = 10200,
	SetPushDevice = 10300,
	GetAutomaticPositionning = 10301,
	SetSignDisplayOnOff = 10302,
	SetRemotePushService = 10303,
	GetRemotePushServiceSetup = 10304,
	PublishBrinoDexFeed = 10400,   //Obsolete
	DeconsignDevice = 10450,
	/// <summary>
	/// Unknown is int.MaxValue, 2147483647, the largest value the int backing type can hold.
	/// </summary>
	Unknown = 2147483647
}
