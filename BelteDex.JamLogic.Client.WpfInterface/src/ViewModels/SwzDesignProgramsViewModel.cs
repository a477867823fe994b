/*
 * Backs a window that manages a list of program sets, taken from the constructor arguments and
 * changed through four commands. Duplicate builds a copy of a set that includes its VMS entries,
 * their device rows and their conditions, then appends the copy to the list. Delete is enabled
 * only while more than one set remains. Close sets the result on Window, so Window has to be
 * assigned before that command runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using DynamicData.Binding;
using ReactiveUI;
using System.Reactive.Linq;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using System.Collections.ObjectModel;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class SwzDesignProgramsViewModel : ReactiveObject, IViewModel
    {
        public IWindow Window { get; set; }
        private ObservableCollection<SwzDesignViewModel.ProgramSetViewModel> _programSets = new ObservableCollection<SwzDesignViewModel.ProgramSetViewModel>();

        public SwzDesignProgramsViewModel(SwzDesignProgramsArgs args)
        {
            this.ProgramSets = args.ProgramSets;

            this.Duplicate = ReactiveCommand.Create<SwzDesignViewModel.ProgramSetViewModel>(t =>
            {
                // The copy gets Id 0, a newly generated GUID and the source name plus " - Copy",
                // so "Night" becomes "Night - Copy".
                var prog = new SwzDesignViewModel.ProgramSetViewModel(t.Parent) { Id = 0, Name = t.Name + " - Copy", GUID = Guid.NewGuid() };
                var V = new List<SwzDesignViewModel.VmsViewModel>();
                foreach (var g in t.Vms)
                {
                    // Each VMS entry is rebuilt with the new set as its parent and Started
                    // cleared, and each of its device rows is recreated with Id 0.
                    var vmsVm = new SwzDesignViewModel.VmsViewModel(prog) { Id = 0, Vms = g.Vms, Started = false, Preset = g.Preset, UseDefaultMessage = g.UseDefaultMessage, IsWigWag = g.IsWigWag, IsSpeedLimit = g.IsSpeedLimit, Devices = new ObservableCollectionExtended<SwzDesignViewModel.DeviceRowViewModel>(g.Devices.Select(d => new SwzDesignViewModel.DeviceRowViewModel() { Id = 0, Device = d.Device, Direction = d.Direction })) };
                    // Conditions are assigned after vmsVm exists because each condition takes
                    // vmsVm as its owner. The message goes through SerializableClone.Clone, and
                    // the device ids are copied into a new collection.
                    vmsVm.Conditions = new ObservableCollectionExtended<SwzDesignViewModel.ConditionViewModel>(g.Conditions.Select(cond => new SwzDesignViewModel.ConditionViewModel(vmsVm) { Id = 0, Condition = cond.Condition, SensorSelection = cond.SensorSelection, CanSelectDefaultMessage = cond.CanSelectDefaultMessage, Message = BelteDex.Utilities.SerializableClone.Clone(cond.Message), Devices = new ObservableCollection<int>(cond.Devices) }));
                    V.Add(vmsVm);
                }
                prog.Vms = new ObservableCollection<SwzDesignViewModel.VmsViewModel>(V);
                ProgramSets.Add(prog);
            });

            // This emits the current count test once and again whenever Count changes.
            var countOver1 = ProgramSets.WhenAnyValue(t => t.Count).Select(t => t > 1);
            // This re-evaluates after every add, remove or reset of the collection.
            var anyDeletions = Observable.FromEventPattern<System.Collections.Specialized.NotifyCollectionChangedEventHandler, System.Collections.Specialized.NotifyCollectionChangedEventArgs>(h => ProgramSets.CollectionChanged += h, h => ProgramSets.CollectionChanged -= h).Select(t => ProgramSets.Count > 1);

            // With two sets, deleting one leaves one, which emits false and disables Delete.
            var canDelete = Observable.Merge(countOver1, anyDeletions);

            this.Delete = ReactiveCommand.Create<SwzDesignViewModel.ProgramSetViewModel>(t =>
            {
                ProgramSets.Remove(t);
            }, canDelete);

            this.New = ReactiveCommand.Create(() =>
            {
                // The parent comes from the first set, so this needs a non-empty list; First()
                // throws on an empty one.
                ProgramSets.Add(new SwzDesignViewModel.ProgramSetViewModel(ProgramSets.First().Parent) { Name = "New", GUID = Guid.NewGuid() });
            });

            this.Close = ReactiveCommand.Create(() =>
            {
                Window.Result = true;
            });
        }

        public ReactiveCommand<SwzDesignViewModel.ProgramSetViewModel, System.Reactive.Unit> Duplicate { get; private set; }
        public ReactiveCommand<SwzDesignViewModel.ProgramSetViewModel, System.Reactive.Unit> Delete { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> New { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> Close { get; private set; }

        public ObservableCollection<SwzDesignViewModel.ProgramSetViewModel> ProgramSets
        {
            get
            {
                return _programSets;
            }
            // Notifies bindings only when a different collection instance is assigned.
            set { this.RaiseAndSetIfChanged(ref _programSets, value); }
        }
    }
}
