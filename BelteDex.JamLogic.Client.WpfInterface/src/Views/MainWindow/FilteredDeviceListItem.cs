using AvalonDock.Layout;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.MainWindow
{
    /// <summary>
    /// A named device list of DeviceListManagerArgs.DeviceLists: the docked panel that shows it.
    /// </summary>
    public class FilteredDeviceListItem
    {
        public LayoutAnchorable Anchorable { get; set; }
    }
}
