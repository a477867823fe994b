/*
 * Lists the 16-bit VMS command codes for status, graphics, files and community name; 0x10C and
 * 0x10D mean SetConfig and SetActive in the Dad enum, so a code is only meaningful together with
 * its device type.
 */
#nullable disable

namespace BelteDex.JamLogic.Model.VIP16.Vms
{
    public enum Commands : ushort
    {
        GetStatus = 0x100,
        GetModules = 0x101,
        GetSignInfo = 0x102,
        ActivateMessage = 0x103,
        GetCurrentMessage = 0x104,
        GetGraphicInfo = 0x106,
        SetGraphicInfo = 0x107,
        GetGraphicBlockBitmap = 0x108,
        SetGraphicBlockBitmap = 0x109,
        GetCurrentMessageCrc = 0x10A,
        GetGpsPosition = 0x10B,
        PrepareFile = 0x10C,
        DownloadFile = 0x10D,
        ValidateGraphic = 0x10E,
        GetCommunityName = 0x203,
        SetCommunityName = 0x204
    }
}
