/*
 * Parameter object for the device list manager: named filtered device lists and a command for
 * adding a list.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Concurrent;
using ReactiveUI;
using Infrastructure;
using Views.MainWindow;
using System.Reactive;

/// <summary>
/// Parameter object for dialog DeviceListManager
/// </summary>
public class DeviceListManagerArgs : ViewModelArgs
{
    /// <summary>
    /// Keyed by string; as a ConcurrentDictionary, it can be read and written from several threads.
    /// </summary>
    public ConcurrentDictionary<string, FilteredDeviceListItem> DeviceLists { get; set; }

    /// <summary>
    /// A ReactiveUI command with Unit input and output, so it takes no argument and returns no
    /// result.
    /// </summary>
    public ReactiveCommand<Unit, Unit> AddListCommand { get; set; }
}
