/*
 * Lets a user edit the set of devices attached to an automation through a modal device picker.
 * Current and removed ids are kept, and AutomationManagerViewModel is told via AffectLicense which
 * ids left and which were added. Also defines an equality rule for Automate entries based on their
 * type, seconds and period of day.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;
using Enumerable = System.Linq.Enumerable;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels;

public class AdvancedPushViewModel : ReactiveObject
{
    /// <summary>
    /// Each pair holds a device id and a flag: false for ids supplied to the constructor, true for
    /// ids added through the picker.
    /// </summary>
    private ObservableCollection<Pair<int, bool>> _deviceIds;
    private List<int> _removedDeviceIds = new List<int>();
    private string _numberOfDevices;

    public AdvancedPushViewModel(List<int> deviceIds, AutomationManagerViewModel windowVm)
    {
        DeviceIds = new ObservableCollection<Pair<int, bool>>(deviceIds.Select(t => new Pair<int, bool>(t, false)));
        WindowVm = windowVm;
        PickDevices = ReactiveCommand.Create(() =>
        {
            var vm = new DevicePickerArgs
            {
                Devices = JlContext.Client.Containers.Items.Where(c => DeviceIds.Select(d => d.First).Contains(c.Id))
                    .ToList(),
                VisibleTypes = ContainerType.AllDevices,
                Criterion = c => c is VmsDevice vms && vms.EnterpriseId == JlContext.Client.SelectedEnterprise.Id &&
                                 vms.CommunicationSetting is not null
            };
            var result = JlContext.Presenters.PresentDevicePickerWindow(vm).ShowModal();

            // ShowModal returns a nullable bool; only an explicit true applies the selection.
            if (result != null && result.Value)
            {
                // Set differences against the current list: with current {1, 2} and picked {2, 3},
                // newIds is {3} and deletedIds is {1}, leaving (2,false) and (3,true).
                var newIds = vm.SelectedDevices.Select(c => c.Model.Id)
                    .Except(DeviceIds.Select(d => d.First)).ToList();
                var deletedIds = DeviceIds.Select(d => d.First)
                    .Except(vm.SelectedDevices.Select(c => c.Model.Id)).ToList();

                foreach (var item in newIds.Select(c => new Pair<int, bool>(c, true)))
                {
                    DeviceIds.Add(item);
                }

                // ToList takes a snapshot so the collection can be modified inside the loop.
                foreach (var item in DeviceIds.Where(d => deletedIds.Contains(d.First)).ToList())
                {
                    DeviceIds.Remove(item);
                }

                // Removed ids accumulate across repeated picks in this view model.
                RemovedDeviceIds.AddRange(deletedIds);

                // Removals are reported first, with an extra true argument, and then the
                // additions.
                WindowVm.AffectLicense(null, null, true, deletedIds, true);
                WindowVm.AffectLicense(null, null, true, newIds);
            }
        });
        // WhenAnyValue emits the current count at once and again on each add or remove, producing
        // text such as "3 " followed by the localized word.
        this.WhenAnyValue(t => t.DeviceIds.Count).SubscribeEx(t => NumberOfDevices = $"{t} {LocalizationResource.Devices}");
    }

    public ObservableCollection<Pair<int, bool>> DeviceIds
    {
        get => _deviceIds;
        set => this.RaiseAndSetIfChanged(ref _deviceIds, value);
    }

    public List<int> RemovedDeviceIds
    {
        get => _removedDeviceIds;
        set => this.RaiseAndSetIfChanged(ref _removedDeviceIds, value);
    }

    public string NumberOfDevices
    {
        get => _numberOfDevices;
        set => this.RaiseAndSetIfChanged(ref _numberOfDevices, value);
    }

    public ReactiveCommand<Unit, Unit> PickDevices { get; private set; }
    private AutomationManagerViewModel WindowVm { get; set; }
}

public class AutomateEqualityComparer : IEqualityComparer<Automate>
{
    public bool Equals(Automate x, Automate y)
    {
        return x.Type == y.Type && x.Seconds == y.Seconds && x.PeriodOfDay == y.PeriodOfDay;
    }

    public int GetHashCode(Automate obj)
    {
        // Hashes the same three fields that Equals compares, so entries that are equal always get
        // the same hash.
        return new {obj.Type, obj.Seconds, obj.PeriodOfDay}.GetHashCode();
    }
}
