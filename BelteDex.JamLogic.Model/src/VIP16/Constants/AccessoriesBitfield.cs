namespace BelteDex.JamLogic.Model.VIP16.Constants;
/// <summary>
/// uint, so all 32 bits are usable.
/// </summary>
[Flags]
public enum AccessoriesBitfield : uint {
    None = 0,
    Temperature = 1,
    Humidity = 2,
    Photocell = 4,
    Fan = 8,
    Heater = 16, // 0x00000010
    Io = 32, // 0x00000020
    Radar = 64, // 0x00000040
    Camera = 128, // 0x00000080
    Beacon = 256, // 0x00000100
    Power = 512, // 0x00000200
    Gps = 1024, // 0x00000400
    Compass = 2048, // 0x00000800
    Motion = 4096, // 0x00001000
    Display = 8192, // 0x00002000
    Alarme = 16384, // 0x00004000
    Urgence = 32768, // 0x00008000
    Intrusion = 65536, // 0x00010000
    AdvanceWarning = 131072, // 0x00020000
    Decompteur = 262144, // 0x00040000
    Horn = 524288, // 0x00080000
    Strobe = 1048576, // 0x00100000
    Flash = 2097152, // 0x00200000
    Reserved1 = 4194304, // 0x00400000
    Reserved2 = 8388608, // 0x00800000
    Reserved3 = 16777216, // 0x01000000
    Reserved4 = 33554432, // 0x02000000
    Reserved5 = 67108864, // 0x04000000
    Reserved6 = 134217728, // 0x08000000
    Reserved7 = 268435456, // 0x10000000
    Reserved8 = 536870912, // 0x20000000
    Reserved9 = 1073741824, // 0x40000000
    Reserved10 = 2147483648, // 0x80000000
    /// <summary>
    /// 0x7FFFFFFF does not include Reserved10 (0x80000000), so All &amp; Reserved10 is 0.
    /// </summary>
    All = 2147483647, // 0x7FFFFFFF
}
