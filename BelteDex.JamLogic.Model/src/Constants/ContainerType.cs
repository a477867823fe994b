using System.Linq;

namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Masked enumeration constants to filter device types from (mostly DB) queries
/// </summary>
[Flags]
public enum ContainerType : long
{
    /// <summary>
    /// Each member is one bit of a long, so masks can be ORed into a single query filter.
    /// </summary>
    Unknown					 = 0L,
	Vms                      = 0x000001L, //0x0001
    Ptss                     = 0x000002L, //0x0002
    RadarDataLogger          = 0x000004L, //0x0004
    Tld                      = 0x000008L, //0x0008
    Route                    = 0x000010L, //0x0010
    Rtms                     = 0x000020L, //0x0020
    Input                    = 0x000040L, //0x0040
    TldPhasePlan             = 0x000080L, //0x0080
    JanusMod                 = 0x000100L, //0x0100
    Camera                   = 0x000200L, //0x0200
    ResetBox                 = 0x000400L, //0x0400
    UsbRadarLogger           = 0x000800L, //0x0800
    WeatherStation           = 0x001000L, //0x1000
    BlueGelDevice            = 0x002000L, //0x2000
    BluetoothRoute           = 0x004000L, //0x4000
    Folder                   = 0x008000L, //0x8000
    BlueMacDevice            = 0x010000L, //0x010000
    Message                  = 0x020000L, //0x020000
    Graphic                  = 0x040000L, //0x040000
    VmsSchedule              = 0x080000L, //0x080000
    PtssSchedule             = 0x100000L, //0x100000
    PhasePlan                = 0x200000L, //0x200000
    Workflow                 = 0x400000L, //0x400000
    WorkflowTemplate         = 0x800000L, //0x800000
    Schedule                 = 0x1000000L, //0x1000000
    PythonWorkflow           = 0x2000000L,
    PythonWorkflowTemplate   = 0x4000000L,
    SegmentInputDevice       = 0x8000000L, //0x8000000
    Regulator                = 0x10000000L,
    Har                      = 0x20000000L,
    VisibilitySensor         = 0x40000000L,
    SpeedTrailer             = 0x80000000L,
    SpeedTrailerTriggers     = 0x100000000L,
    Corridor                 = 0x200000000L,
    ServerActionSchedule     = 0x400000000L,
    ReportSchema             = 0x800000000L,
    Animation                = 0x1000000000L,
    BlackVue                 = 0x2000000000L,
    LightTower               = 0x4000000000L,
    PhotoRadar               = 0x8000000000L,
    SwzFolder                = 0x10000000000L,
    Modem                    = 0x20000000000L,
    Mfi                      = 0x40000000000L,
    WorkzoneMarker           = 0x80000000000L,
    Workzone                 = 0x100000000000L,
    AutoAssignDeviceFolder   = 0x200000000000L,
    Afad                     = 0x400000000000L,
    SasTag                   = 0x800000000000L,
    ExternalWorkzoneFolder   = 0x1000000000000L,
    Dad                      = 0x2000000000000L,
	/// <summary>
	/// Groups of devices of one kind, offered by the client's device picker (DevicePickerArgs).
	/// </summary>
    DmsGroup                 = 0x4000000000000L,
    SasGroup                 = 0x8000000000000L,
    VmsGroup                 = 0x10000000000000L,
    WorkzoneGroup            = 0x20000000000000L,
    PtssGroup                = 0x40000000000000L,
	/// <summary>
	/// Container kinds the client's commands and converters name (JamLogicCommandSet.CanDeleteContainer,
	/// DictionaryToPairListConverter, the alert device picker); not devices, so they fall in AllFiles.
	/// </summary>
    RelayServer                  = 0x80000000000000L,
    RelayServerContainer         = 0x100000000000000L,
    FolderOfFilesByEquipmentType = 0x200000000000000L,
    FolderOfFilesByEvent         = 0x400000000000000L,
    Mesh                         = 0x800000000000000L,
    PlazaId                      = 0x1000000000000000L,
	/// <summary>
	/// Every device that communicates. The hex comment is the combined mask value.
	/// </summary>
	AllCommDevices			= Vms | Ptss | RadarDataLogger | Tld | Route | Rtms | JanusMod | Camera | ResetBox | UsbRadarLogger | WeatherStation | BlueGelDevice | BlueMacDevice | SegmentInputDevice | Regulator | Har | VisibilitySensor | SpeedTrailer | LightTower | PhotoRadar | Modem | Mfi | WorkzoneMarker | Workzone | Afad | SasTag | Dad, //0x2DEC0F8013F3F
	/// <summary>
	/// Adds the devices that have no communication link of their own.
	/// </summary>
	AllDevices				= AllCommDevices | Input | BluetoothRoute | Corridor | BlackVue,
	/// <summary>
	/// Complement of AllDevices. It also sets the high bit, so it is negative as a long and covers
	/// every unused bit.
	/// </summary>
	AllFiles				= ~AllDevices,
	/// <summary>
	/// All bits except the sign bit, so it differs from AllFiles, which includes the sign bit.
	/// </summary>
	All						= long.MaxValue
}
