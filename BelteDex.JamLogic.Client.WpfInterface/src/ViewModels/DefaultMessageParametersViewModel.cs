/*
 * Edits a sign's default message parameters through tasks launched by DeviceTaskViewModelBase. The
 * editor starts from the parameters on the VmsDevice record, or from new ones for any other
 * device. Receive replaces them with those read from the sign, and Send sends the current object.
 * Both commands are disabled while a task is running.
 */
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The default message parameters (font, page time, ...) of a sign: starts from those the
    /// device record holds, reads them from the sign (GetDefaultMessageParameters) and sends them
    /// (SetDefaultMessageParameters).
    /// </summary>
    public class DefaultMessageParametersViewModel : DeviceTaskViewModelBase
    {
        private MultiParameters _multiParameters;

        public DefaultMessageParametersViewModel(DefaultMessageParametersArgs args)
            : base(args.Device)
        {
            // For a device that is not a VmsDevice, the editor starts with a new MultiParameters.
            _multiParameters = (args.Device as VmsDevice)?.MultiParameters.Clone() ?? new MultiParameters();
            var notBusy = this.WhenAnyValue(t => t.IsBusy).Select(t => !t);
            Receive = ReactiveCommand.CreateFromTask(() => Launch(new GetDefaultMessageParametersTaskParam()), notBusy);
            // Send passes whatever MultiParameters holds when it runs; after a Receive, that is
            // the object the sign returned.
            Send = ReactiveCommand.CreateFromTask(() => Launch(new SetDefaultMessageParametersTaskParam { MultiParameters = MultiParameters }), notBusy);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public MultiParameters MultiParameters
        {
            get => _multiParameters;
            private set => this.RaiseAndSetIfChanged(ref _multiParameters, value);
        }

        public ReactiveCommand<Unit, Unit> Receive { get; }

        public ReactiveCommand<Unit, Unit> Send { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }

        protected override void OnResult(TaskResult result)
        {
            // A result with null parameters keeps the current ones; otherwise the whole object is
            // replaced, and the change notification makes the view rebind to it.
            if (result is GetDefaultMessageParametersResult parameters && parameters.MultiParameters != null)
                MultiParameters = parameters.MultiParameters;
        }
    }
}
