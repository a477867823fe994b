/*
 * Unit fault flags, one shifted bit each from 1 << 0 to 1 << 9, so any combination fits within
 * 1023; Ok means that no bit is set.
 */
using System;

namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum DadUnitStatus
{
    Ok = 0,
    Timeout = 1,
    TldMasterAlarm = 1 << 1, //2
    LampDefect = 1 << 2, //4
    HardwareError = 1 << 3, //8
    PowerError = 1 << 4, //16
    LowPower = 1 << 5, //32
    GPSError = 1 << 6, //64
    CommVersionError = 1 << 7, //128
    PhaseTimeout = 1 << 8, //256
    StandbyMode = 1 << 9 //512
}
