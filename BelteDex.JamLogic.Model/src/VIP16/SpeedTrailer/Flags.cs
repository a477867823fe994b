/*
 * Declares bit-flag enums backed by byte or ushort, where each nonzero member is one bit, so
 * options combine with | into one stored value.
 */
using System;

namespace BelteDex.JamLogic.Model.VIP16.SpeedTrailer;

[Flags]
public enum BeaconMode : byte
{
    Off = 0x00,
    Sync = 0x01,
    Alternate = 0x02
}

[Flags]
public enum SpeedTrailerMode : byte
{
    /// <summary>
    /// Triggers is 0, so HasFlag(Triggers) is true for every value; test it with equality instead.
    /// </summary>
    Triggers = 0x00,
    StaticSign = 0x01,
    Stealth = 0x02
}

[Flags]
public enum MemoryMode : byte
{
    Flash = 0x00,
    Volatile = 0x01
}

[Flags]
public enum AccPres : byte
{
    Beacons = 0x01,
    Police = 0x02,
    Strobe = 0x04,
    Siren = 0x08
}

[Flags]
public enum AccActif : ushort
{
    None = 0x0000,
    BeaconsMode = 0x0001,
    Beacons = 0x0002,
    Police = 0x0004,
    Strobe = 0x0008,
    Siren = 0x0010,
    BlinkDisplay = 0x0020,
    Bmp = 0x0040,
    BlinkBmp = 0x0080,
    AlternateSpeedBmp = 0x0100
}

[Flags]
public enum StaticSignType : byte
{
    None = 0x00,
    Number = 0x01,
    Bitmap = 0x02
}
