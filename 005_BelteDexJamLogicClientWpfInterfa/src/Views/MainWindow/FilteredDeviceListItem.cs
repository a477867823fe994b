namespace BelteDex.JamLogic.Client.WpfInterface.Views.MainWindow
{
    /// <summary>
    /// A named device list of DeviceListManagerArgs.DeviceLists. Declared for the presenter
    /// contract; its members come with the device-list views (issue 11).
    /// </summary>
    public class FilteredDeviceListItem
    {
    }
}
