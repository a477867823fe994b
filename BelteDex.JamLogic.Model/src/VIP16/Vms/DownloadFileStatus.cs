namespace BelteDex.JamLogic.Model.VIP16.Vms
{
    /// <summary>
    /// DownloadFileStatus values are received in DownloadFileResponse packet from VMS.
    /// </summary>
    public enum DownloadFileStatus : ushort
    {
        Ready = 0x0000,
        Busy = 0x0001,
        Other = 0x00FF
    }
}
