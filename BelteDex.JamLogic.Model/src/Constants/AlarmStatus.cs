/*
 * Status flags, one bit each for the low eight bits (1 << 0 to 1 << 7); Ok means that no bit is
 * set.
 */
namespace BelteDex.JamLogic.Model.Constants;

[Flags]
public enum AlarmStatus
{
    Ok = 0,
    Master = 1 << 0,
    LampDefect = 1 << 1,
    SystemOff = 1 << 2,
    CommunicationLost = 1 << 3,
    RegulatorDefect = 1 << 4,
    Unknown1 = 1 << 5,
    Unknown2 = 1 << 6,
    Unknown3 = 1 << 7
}
