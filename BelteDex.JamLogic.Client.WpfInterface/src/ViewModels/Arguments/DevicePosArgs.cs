namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using GMap.NET;
using Infrastructure;

/// <summary>
/// Parameter for DevicePos dialog
/// </summary>
public class DevicePosArgs : ViewModelArgs
{
    /// <summary>
    /// Position handed to the DevicePos dialog.
    /// </summary>
    public PointLatLng Point { get; set; }
}
