/*
 * Holds the state of one row in a device list for data binding: a USB radar logger device, an
 * imported flag and a container type, each raising a ReactiveUI change notification only when set
 * to a different value. The row does not build its two commands; it stores the ones passed in and
 * exposes them for binding.
 */
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;
using BelteDex.JamLogic.Model.Constants;
using System.Reactive;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class DeviceListItemRowViewModel : ReactiveObject
    {
        IUsbRadarLoggerDevice _device;
        bool _isImported;
        ContainerType _deviceType;


        public DeviceListItemRowViewModel(IUsbRadarLoggerDevice device,
                                          ReactiveCommand<Unit, Unit> addCommand,
                                          ReactiveCommand<Unit, Unit> importLogsCommand,
                                          ContainerType deviceType)
        {
            // The device field is assigned directly, bypassing the notifying setter, while
            // DeviceType goes through its property.
            _device = device;
            AddDeviceCommand = addCommand;
            ImportRadarDataCommand = importLogsCommand;
            DeviceType = deviceType;
        }

        public IUsbRadarLoggerDevice Device
        {
            get => _device;
            set => this.RaiseAndSetIfChanged(ref _device, value);
        }
        public bool IsImported
        {
            get => _isImported;
            set => this.RaiseAndSetIfChanged(ref _isImported, value);
        }

        public ContainerType DeviceType
        {
            get => _deviceType;
            set
            {
                this.RaiseAndSetIfChanged(ref _deviceType, value);
            }
        }

        /// <summary>
        /// The private setters fix both commands at construction, and they raise no change
        /// notification.
        /// </summary>
        public ReactiveCommand<Unit, Unit> AddDeviceCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> ImportRadarDataCommand { get; private set; }
    }
}
