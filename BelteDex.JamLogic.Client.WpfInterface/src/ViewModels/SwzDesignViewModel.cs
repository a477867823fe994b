using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reactive;
using DynamicData.Binding;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The smart-work-zone design of SwzDesignWindow: its program sets, each giving the signs
    /// (VMS) of the zone with their detector devices and display conditions. Edits mark the design
    /// dirty, except while NoDirty is set (the window sets it while it loads), so closing asks
    /// before losing them.
    /// </summary>
    public partial class SwzDesignViewModel : ReactiveObject, IViewModel
    {
        private bool _isDirty;
        private int _screenHeight;

        public SwzDesignViewModel(SwzDesignArgs args)
        {
            ProgramSets = new ObservableCollection<ProgramSetViewModel>
            {
                new ProgramSetViewModel(this) { Name = "Default", GUID = Guid.NewGuid() }
            };
            ProgramSets.CollectionChanged += (_, _) => MarkDirty();
            // Naming the first set is part of the new design, not an edit.
            _isDirty = false;

            EditPrograms = ReactiveCommand.Create(() =>
            {
                JlContext.Presenters.PresentSwzDesignProgramsWindow(new SwzDesignProgramsArgs { ProgramSets = ProgramSets }).ShowModal();
            });
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// While true, edits do not mark the design dirty.
        /// </summary>
        public bool NoDirty { get; set; }

        /// <summary>
        /// Height in WPF units of the screen the window is on; the window sets it when loaded.
        /// </summary>
        public int ScreenHeight
        {
            get => _screenHeight;
            set => this.RaiseAndSetIfChanged(ref _screenHeight, value);
        }

        public ObservableCollection<ProgramSetViewModel> ProgramSets { get; }

        public ReactiveCommand<Unit, Unit> EditPrograms { get; }
        public ReactiveCommand<Unit, Unit> Close { get; }

        /// <summary>
        /// True once anything in the design changed outside a NoDirty phase.
        /// </summary>
        public bool HaveDirtyFlag() => _isDirty;

        internal void MarkDirty()
        {
            if (!NoDirty)
            {
                _isDirty = true;
            }
        }

        /// <summary>
        /// One program set of the design, edited in SwzDesignProgramsWindow.
        /// </summary>
        public partial class ProgramSetViewModel : ReactiveObject
        {
            private string _name;
            private ObservableCollection<VmsViewModel> _vms = new ObservableCollection<VmsViewModel>();

            public ProgramSetViewModel(SwzDesignViewModel parent)
            {
                Parent = parent;
            }

            public SwzDesignViewModel Parent { get; }
            public int Id { get; set; }
            public Guid GUID { get; set; }

            public string Name
            {
                get => _name;
                set
                {
                    this.RaiseAndSetIfChanged(ref _name, value);
                    Parent?.MarkDirty();
                }
            }

            public ObservableCollection<VmsViewModel> Vms
            {
                get => _vms;
                set => this.RaiseAndSetIfChanged(ref _vms, value);
            }
        }

        /// <summary>
        /// A sign of a program set: what it shows (preset, default message, wig-wag, speed limit),
        /// the detector devices it follows and its display conditions.
        /// </summary>
        public class VmsViewModel : ReactiveObject
        {
            public VmsViewModel(ProgramSetViewModel programSet)
            {
                ProgramSet = programSet;
            }

            public ProgramSetViewModel ProgramSet { get; }
            public int Id { get; set; }
            public Device Vms { get; set; }
            public bool Started { get; set; }
            public SwzDesignPreset Preset { get; set; }
            public bool UseDefaultMessage { get; set; }
            public bool IsWigWag { get; set; }
            public bool IsSpeedLimit { get; set; }
            public ObservableCollectionExtended<DeviceRowViewModel> Devices { get; set; } = new ObservableCollectionExtended<DeviceRowViewModel>();
            public ObservableCollectionExtended<ConditionViewModel> Conditions { get; set; } = new ObservableCollectionExtended<ConditionViewModel>();
        }

        /// <summary>
        /// A detector device a sign follows, with the traffic direction it reads.
        /// </summary>
        public class DeviceRowViewModel : ReactiveObject
        {
            public int Id { get; set; }
            public Device Device { get; set; }
            public SwzDesignRtmsDirection Direction { get; set; }
        }

        /// <summary>
        /// A display condition of a sign: when Condition is met on the selected devices
        /// (SensorSelection: closest, any or all), the sign shows Message.
        /// </summary>
        public class ConditionViewModel : ReactiveObject
        {
            public ConditionViewModel(VmsViewModel vms)
            {
                Vms = vms;
            }

            public VmsViewModel Vms { get; }
            public int Id { get; set; }
            public int Condition { get; set; }
            public SwzDesignSensorSelection SensorSelection { get; set; }
            public bool CanSelectDefaultMessage { get; set; }
            public Message Message { get; set; }
            public ObservableCollection<int> Devices { get; set; } = new ObservableCollection<int>();
        }
    }
}
