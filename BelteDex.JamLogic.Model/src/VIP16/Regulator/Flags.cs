/*
 * Bit flags for regulator watchdog sources and battery type; FloodedAgm combines both bits into
 * value 3.
 */
using System;

namespace BelteDex.JamLogic.Model.VIP16.Regulator;

[Flags]
public enum PicRegInternalWDTFlag
{
    CommApp = 0x01,
    CoreComm = 0x02,
}

[Flags]
public enum PicRegBatteryType
{
    Gel =      0x00,
    Na =       0x01,
    Sealed =   0x02,
    FloodedAgm = Na | Sealed
}
