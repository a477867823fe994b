namespace BelteDex.JamLogic.Model.Containers;
/// <summary>
/// Device that feeds USB radar logger data.
/// </summary>
public interface IUsbRadarLoggerDevice
{
    /// <summary>
    /// This should be extracted from the Log.DeviceId
    /// </summary>
    string SubAddress { get; set; }
}
