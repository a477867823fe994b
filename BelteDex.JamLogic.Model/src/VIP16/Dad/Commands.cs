/*
 * Gives the 16-bit command codes for the Dad device, grouped into standby control, read-only
 * queries and remote maintenance.
 */
#nullable disable

namespace BelteDex.JamLogic.Model.VIP16.Dad
{
    public enum Commands : ushort
    {
        SetStandbyMode = 0x070,
        GetStandbyMode = 0x071,

        //Read Only
        GetStatus = 0x101,
        GetModules = 0x102,
        GetRadioStats = 0x103,
        GetLampStatus = 0x104,
        GetHardwareOptions = 0x105,
        GetGpsPosition = 0x10B,

        //Remote Maintenance
        SetConfig =     0x10C,
        SetActive = 0x10D,
    }
}
