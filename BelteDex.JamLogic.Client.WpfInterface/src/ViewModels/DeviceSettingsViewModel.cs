/*
 * Builds a DeviceSettingsControlViewModel from the devices in DeviceListArgs, keeping only those
 * that are Device instances. Save writes each edited device to the server one after another, then
 * closes with a true result. Cancel closes with false.
 */
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The settings of the push devices given, edited in DeviceSettingsControlViewModel and saved
    /// to the server. ScreenHeight (set by the window) caps the window's height.
    /// </summary>
    public class DeviceSettingsViewModel : ReactiveObject, IViewModel
    {
        /// <summary>
        /// ScreenHeight stays 800 until the window assigns its own value.
        /// </summary>
        private int _screenHeight = 800;

        public DeviceSettingsViewModel(DeviceListArgs args)
        {
            // OfType drops containers that are not Device; if none are left, the control gets an
            // empty list and Save only closes the window.
            Settings = JlContext.ViewModels.CreateDeviceSettingsControlViewModel(args.Devices.OfType<Device>().ToList());
            Save = ReactiveCommand.CreateFromTask(OnSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public DeviceSettingsControlViewModel Settings { get; }

        public int ScreenHeight
        {
            get => _screenHeight;
            set => this.RaiseAndSetIfChanged(ref _screenHeight, value);
        }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task OnSave()
        {
            // Saves are awaited in order, so an exception stops the loop, leaves the remaining
            // devices unsaved and leaves Window.Result unset.
            foreach (var device in Settings.Devices)
                await JlContext.Client.SaveContainer(device, SaveContainerOptions.SaveContainer);
            Window.Result = true;
        }
    }
}
