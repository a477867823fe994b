/*
 * Holds the devices being edited and the one currently shown, starting with the first one.
 */
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The settings of the devices given (IViewModelFactory.CreateDeviceSettingsControlViewModel);
    /// CurrentDevice chooses the template (WazeCustomMsgDeviceTypeTemplateSelector).
    /// </summary>
    public class DeviceSettingsControlViewModel : ReactiveObject, IUserControlViewModel
    {
        private Device _currentDevice;

        public DeviceSettingsControlViewModel(List<Device> devices)
        {
            Devices = devices;
            // An empty list leaves CurrentDevice null.
            _currentDevice = devices.FirstOrDefault();
        }

        public List<Device> Devices { get; }

        public Device CurrentDevice
        {
            get => _currentDevice;
            // Change notification fires only when a different device is assigned, so the view's
            // template switches only on a real change.
            set => this.RaiseAndSetIfChanged(ref _currentDevice, value);
        }
    }
}
