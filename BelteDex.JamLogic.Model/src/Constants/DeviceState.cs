using System;

namespace BelteDex.JamLogic.Model.Constants;

/// <summary>
/// Backed by ulong so that bit 63 is usable. One value can hold any set of faults.
/// </summary>
[Flags]
public enum DeviceState : ulong
{
    /// <summary>
    /// Ok is zero, meaning no fault bit is set.
    /// </summary>
    [PreserveEnum]Ok = 0L,
    [PreserveEnum]Other = 1L << 0, //0x00000001
    [PreserveEnum]Error = 1L << 1, //0x00000002
    [PreserveEnum]Power = 1L << 2, //0x00000004
    [PreserveEnum]AttachedDevice = 1L << 3, //0x00000008
    [PreserveEnum]Lamp = 1L << 4, //0x00000010
    [PreserveEnum]Pixel = 1L << 5, //0x00000020
    [PreserveEnum]Photocell = 1L << 6, //0x00000040
    [PreserveEnum]Message = 1L << 7, //0x00000080
    [PreserveEnum]Controller = 1L << 8, //0x00000100
    [PreserveEnum]WarningTemp = 1L << 9, //0x00000200
    [PreserveEnum]ClimateControlSystem = 1L << 10, //0x00000400
    [PreserveEnum]CriticalTemp = 1L << 11, //0x00000800
    [PreserveEnum]DrumRotorSign = 1L << 12, //0x00001000
    [PreserveEnum]OpenDoor = 1L << 13, //0x00002000
    [PreserveEnum]Humidity = 1L << 14, //0x00004000
    [PreserveEnum]DeviceTimeout = 1L << 15, //0x00008000
    [PreserveEnum]InvalidHardware = 1L << 16, //0x00010000
    [PreserveEnum]MailError = 1L << 17, //0x00020000
    [PreserveEnum]Reserved100 = 1L << 18, //0x00040000
    [PreserveEnum]Reserved101 = 1L << 19, //0x00080000
    [PreserveEnum]GpsError = 1L << 20, //0x00100000
    [PreserveEnum]Collision = 1L << 21, //0x00200000
    [PreserveEnum]CommunicationTimeout = 1L << 22, //0x00400000
    [PreserveEnum]NoSpeed = 1L << 23, //0x00800000
    [PreserveEnum]TimeZoneError = 1L << 24, //0x01000000
    /// <summary>
    /// The DisplayOff_ members mark the different reasons a display is off.
    /// </summary>
    [PreserveEnum]DisplayOff_DisplayError = 1L << 25, //0x02000000
    [PreserveEnum]LowBattery = 1L << 26, //0x04000000
    [PreserveEnum]GeoFence = 1L << 27, //0x08000000
    [PreserveEnum]MasterAlarm = 1L << 28, //0x10000000
    [PreserveEnum]MaxRadioRetries = 1L << 29, //0x20000000
    [PreserveEnum]NoSpeedInDirection = 1L << 30, //0x40000000
    /// <summary>
    /// 1L &lt;&lt; 31 is a long shift, so the result is positive and sets exactly bit 31.
    /// </summary>
    [PreserveEnum]NoSpeedInLane = 1L << 31, //0x80000000
    [PreserveEnum]ControllerUpdateRequired = 1L << 32, //0x100000000
    [PreserveEnum]BearingError = 1L << 33, //0x200000000
    [PreserveEnum]DisplayOff_LowPower = 1L << 34, //0x400000000
    [PreserveEnum]DisplayOff_SignPositionDown = 1L << 35, //0x800000000
    [PreserveEnum]DisplayOff_CriticalTemperature = 1L << 36, //0x1000000000
    [PreserveEnum]DisplayOff_Io = 1L << 37, //0x2000000000
    [PreserveEnum]DisplayOff_PixelErrorThreshold = 1L << 38, //0x4000000000
    [PreserveEnum]DisplayOff_DisplaySwitch = 1L << 39, //0x8000000000
    [PreserveEnum]Undeployed = 1L << 40, //0x10000000000
    [PreserveEnum]DeviceOff = 1L << 41, //0x20000000000
    [PreserveEnum]DeviceNotRegistred = 1L << 42, //0x40000000000
    [PreserveEnum]GateBlocked = 1L << 43, //0x80000000000
    [PreserveEnum]Intrusion = 1L << 44, //0x100000000000
    [PreserveEnum]IncompleteRoute = 1L << 45, //0x200000000000
    [PreserveEnum]ManualAlarm = 1L << 46, //0x400000000000
    [PreserveEnum]DadError = 1L << 47, //0x800000000000
    [PreserveEnum]Deactivated = 1L << 48, //0x1000000000000
    /// <summary>
    /// Alarm takes bit 49 and Blank (a sign showing nothing) bit 50. Reserved27 to Reserved38 fill
    /// bits 51 to 62 and carry no PreserveEnum.
    /// </summary>
    [PreserveEnum]Alarm = 1L << 49, //0x2000000000000
    [PreserveEnum]Blank = 1L << 50, //0x4000000000000
    Reserved27 = 1L << 51, //0x8000000000000
    Reserved28 = 1L << 52, //0x10000000000000
    Reserved29 = 1L << 53, //0x20000000000000
    Reserved30 = 1L << 54, //0x40000000000000
    Reserved31 = 1L << 55, //0x80000000000000
    Reserved32 = 1L << 56, //0x100000000000000
    Reserved33 = 1L << 57, //0x200000000000000
    Reserved34 = 1L << 58, //0x400000000000000
    Reserved35 = 1L << 59, //0x800000000000000
    Reserved36 = 1L << 60, //0x1000000000000000
    Reserved37 = 1L << 61, //0x2000000000000000
    Reserved38 = 1L << 62, //0x4000000000000000
    /// <summary>
    /// Needs 1UL: 1L &lt;&lt; 63 would be negative in a long, while the ulong literal gives bit 63.
    /// </summary>
    [PreserveEnum]Undefined = 1UL << 63 //0x8000000000000000
}
