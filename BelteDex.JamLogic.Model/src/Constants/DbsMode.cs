/*
 * Flags for mode bits 0 to 14, with the trailing comments giving each shift. Default, at zero,
 * means no bit is set, and any mix of bits can be ORed into one value.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum DbsMode
{
    Default = 0,
    T1000A = 0x001, // 1 << 0
    T1000B = 0x002, //1 << 1
    T1000C = 0x004, //1 << 2
    T1000D = 0x008, //1 << 3
    T1000E = 0x010, //1 << 4
    T2000A = 0x020, //1 << 5
    T2000B = 0x040, //1 << 6
    T2000C = 0x080, //1 << 7
    Tunlocked = 0x100, //1 << 8
    Tlocked = 0x200, //1 << 9
    NormalDelay = 0x400, //1 << 10
    FirstExtension = 0x800, //1 << 11
    SecondExtension = 0x1000, //1 << 12
    ThirdExtension = 0x2000, //1 << 13
    Unlocked = 0x4000 //1 << 14
}
