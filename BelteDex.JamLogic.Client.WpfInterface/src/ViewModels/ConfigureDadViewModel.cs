using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using DynamicData.Kernel;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskParams;
using BelteDex.JamLogic.Model.TaskResults;
using BelteDex.JamLogic.Model.VIP16.Dad;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The configuration of a DAD (driveway side, radio channel, primary serial number, adaptive
    /// factors), read with GetDadDetails and sent with SetDadConfig.
    /// </summary>
    public class ConfigureDadViewModel : DeviceTaskViewModelBase
    {
        public ConfigureDadViewModel(DeviceListArgs args)
            : base(args.Devices.First())
        {
            var notBusy = this.WhenAnyValue(t => t.IsBusy).Select(t => !t);
            Receive = ReactiveCommand.CreateFromTask(() => Launch(new GetDadDetailsTaskParam()), notBusy);
            Send = ReactiveCommand.CreateFromTask(() => Launch(new SetDadConfigTaskParam { Config = Config }), notBusy);
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public DadObject.Config Config { get; } = new DadObject.Config();

        public ReactiveCommand<Unit, Unit> Receive { get; }

        public ReactiveCommand<Unit, Unit> Send { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }

        /// <summary>
        /// GetDadDetails runs on the AFAD details route, so its result is a GetAfadDetailsResult,
        /// which carries no configuration: when it comes, Config takes the driveway side, radio
        /// channel and paired unit of the DAD as the client holds it (no adaptive factors are kept
        /// there, so those stay as they are).
        /// </summary>
        protected override void OnResult(TaskResult result)
        {
            if (result is not GetAfadDetailsResult || JlContext.Client.Containers.Lookup(Device.Id).ValueOrDefault() is not DadDevice dad)
                return;
            Config.DrivewaySide = (byte)dad.DrivewaySide;
            Config.RadioChannel = dad.RadioChannel;
            Config.PrimarySerialNumber = dad.PairedUnitSerialNumber;
        }
    }
}
