/*
 * The bound properties change only this view model's fields. ExecuteSave is the one place that
 * touches the device: it first assigns all four values onto the device object taken from the args
 * and then saves that object, so Cancel needs no undo.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.VIP16.SpeedTrailer;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Edits a speed trailer's operating settings (mode, sub-address, slow-traffic entry and exit
    /// thresholds). The values are copied in, and written back to the device and saved on the
    /// server only by Save.
    /// </summary>
    public class SpeedTrailerEditorViewModel : ReactiveObject, IViewModel
    {
        private readonly SpeedTrailerDevice _device;
        private SpeedTrailerMode _trailerMode;
        private string _subAddress;
        private int? _slowIn;
        private int? _slowOut;

        public SpeedTrailerEditorViewModel(SpeedTrailerEditorArgs args)
        {
            // Throws InvalidCastException when the args carry a device of another type.
            _device = (SpeedTrailerDevice)args.Device;
            // Set through the fields rather than the properties, so no change notifications are
            // raised during construction.
            _trailerMode = _device.TrailerMode;
            _subAddress = _device.SubAddress;
            _slowIn = _device.SlowIn;
            _slowOut = _device.SlowOut;
            Save = ReactiveCommand.CreateFromTask(ExecuteSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public string DeviceName => _device.Name;

        /// <summary>
        /// Lists every SpeedTrailerMode value, in a new array on each read.
        /// </summary>
        public Array TrailerModes => Enum.GetValues(typeof(SpeedTrailerMode));

        public SpeedTrailerMode TrailerMode
        {
            get => _trailerMode;
            set => this.RaiseAndSetIfChanged(ref _trailerMode, value);
        }

        public string SubAddress
        {
            get => _subAddress;
            set => this.RaiseAndSetIfChanged(ref _subAddress, value);
        }

        /// <summary>
        /// Null is allowed and is written back to the device as null.
        /// </summary>
        public int? SlowIn
        {
            get => _slowIn;
            set => this.RaiseAndSetIfChanged(ref _slowIn, value);
        }

        public int? SlowOut
        {
            get => _slowOut;
            set => this.RaiseAndSetIfChanged(ref _slowOut, value);
        }

        public ReactiveCommand<Unit, Unit> Save { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task ExecuteSave()
        {
            // The device object is changed before the server call. If SaveContainer throws, the
            // object keeps the new values and Result is not set.
            _device.TrailerMode = TrailerMode;
            _device.SubAddress = SubAddress;
            _device.SlowIn = SlowIn;
            _device.SlowOut = SlowOut;
            await JlContext.Client.SaveContainer(_device, SaveContainerOptions.SaveContainer);
            Window.Result = true;
        }
    }
}
