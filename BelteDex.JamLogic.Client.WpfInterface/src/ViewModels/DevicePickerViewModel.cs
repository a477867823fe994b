using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Picks devices: those of DevicePickerArgs.Devices (all the client holds when none are given)
    /// whose type is among VisibleTypes and that meet the Criterion, narrowed by the search text.
    /// OK hands the ticked ones back in DevicePickerArgs.SelectedDevices.
    /// </summary>
    public class DevicePickerViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly DevicePickerArgs _args;
        private readonly List<IsSelectedViewModel<ContainerBase>> _all;
        private IDisposable _searchSubscription;

        public DevicePickerViewModel(DevicePickerArgs args)
        {
            _args = args;
            var selectedIds = new HashSet<int>((args.SelectedDevices ?? new List<IsSelectedViewModel<ContainerBase>>())
                .Where(t => t.IsSelected).Select(t => t.Model.Id));
            _all = Pickable(args.Devices ?? JlContext.Client.Containers.Items, args)
                .Select(t => new IsSelectedViewModel<ContainerBase>(t) { IsSelected = selectedIds.Contains(t.Id) })
                .ToList();
            Items = new ObservableCollection<IsSelectedViewModel<ContainerBase>>(_all);
            Ok = ReactiveCommand.Create(() =>
            {
                _args.SelectedDevices = _all.Where(t => t.IsSelected).ToList();
                Window.Result = true;
            });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public ObservableCollection<IsSelectedViewModel<ContainerBase>> Items { get; }

        public ReactiveCommand<Unit, Unit> Ok { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        /// <summary>
        /// The containers offered: of a visible type and meeting the criterion, by name.
        /// </summary>
        public static List<ContainerBase> Pickable(IEnumerable<ContainerBase> containers, DevicePickerArgs args)
        {
            return containers.Where(t => (t.Type & args.VisibleTypes) != 0 && (args.Criterion == null || args.Criterion(t)))
                .OrderBy(t => t.Name).ToList();
        }

        /// <summary>
        /// The list shows only the devices whose name contains the search text.
        /// </summary>
        public void SetSearchViewModel(SearchViewModel search)
        {
            _searchSubscription?.Dispose();
            _searchSubscription = search.WhenAnyValue(t => t.SearchText).Subscribe(text =>
            {
                Items.Clear();
                foreach (var item in _all.Where(t => string.IsNullOrEmpty(text) ||
                                                     (t.Model.Name ?? "").Contains(text, StringComparison.CurrentCultureIgnoreCase)))
                    Items.Add(item);
            });
        }

        public void Dispose()
        {
            _searchSubscription?.Dispose();
        }
    }
}
