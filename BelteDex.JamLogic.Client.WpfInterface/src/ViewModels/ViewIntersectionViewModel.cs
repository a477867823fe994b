using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Views the intersections of the given PTSS devices; Refresh asks the selected device for its
    /// status, and the intersection it reports is kept on the device and shown.
    /// </summary>
    public class ViewIntersectionViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _resultSubscription;
        private PtssDevice _selectedDevice;

        public ViewIntersectionViewModel(DeviceListArgs args)
        {
            // A null list becomes empty, and devices that are not PtssDevice are dropped.
            Devices = (args.Devices ?? new List<ContainerBase>()).OfType<PtssDevice>().ToList();
            // Null when no PTSS device was given. Refresh reads SelectedDevice.Id, so it needs a
            // selected device.
            SelectedDevice = Devices.FirstOrDefault();
            // Refresh only launches the task; the intersections arrive later through TaskResult.
            Refresh = ReactiveCommand.CreateFromTask(() => JlContext.Client.LaunchTask(new GetStatusTaskParam { DeviceId = SelectedDevice.Id }));
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
            // Any GetPtssStatusResult is applied, including one this window did not ask for. It
            // reaches every listed device with the reported DeviceId, selected or not.
            _resultSubscription = JlContext.Client.TaskResult.OfType<GetPtssStatusResult>()
                .ObserveOn(JlContext.Scheduler)
                .SubscribeEx(t =>
                {
                    foreach (var device in Devices.Where(d => d.Id == t.DeviceId))
                        device.TrafficLightIntersections = t.Intersections;
                });
        }

        public IWindow Window { get; set; }

        public List<PtssDevice> Devices { get; }

        public PtssDevice SelectedDevice
        {
            get => _selectedDevice;
            set => this.RaiseAndSetIfChanged(ref _selectedDevice, value);
        }

        public ReactiveCommand<Unit, Unit> Refresh { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        /// <summary>
        /// Gives the window's device list its items; the selection follows SelectedDevice.
        /// </summary>
        public void AssignDeviceList(ListBox deviceList)
        {
            deviceList.ItemsSource = Devices;
            // Sets the list's starting selection once. Afterwards, changes flow only from the list
            // to SelectedDevice.
            deviceList.SelectedItem = SelectedDevice;
            // A selected item that is not a PtssDevice sets SelectedDevice to null.
            deviceList.SelectionChanged += (_, _) => SelectedDevice = deviceList.SelectedItem as PtssDevice;
        }

        public void Dispose()
        {
            _resultSubscription.Dispose();
        }
    }
}
