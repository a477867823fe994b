using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Sends the firmware update order to the checked push devices; each downloads its firmware
    /// from ServerAddress.
    /// </summary>
    public class UpdatePushersFirmwareViewModel : ReactiveObject, IViewModel
    {
        private string _serverAddress;

        public UpdatePushersFirmwareViewModel()
        {
            Devices = JlContext.Client.Containers.Items.OfType<Device>()
                .OrderBy(d => d.Name)
                .Select(d => new IsSelectedViewModel<Device>(d))
                .ToList();
            // Defaults to the client's ServerName; the user may replace it before Update.
            ServerAddress = JlContext.Client.ServerName;
            var canUpdate = this.WhenAnyValue(x => x.ServerAddress, a => !string.IsNullOrWhiteSpace(a));
            Update = ReactiveCommand.CreateFromTask(async () =>
            {
                // Orders are sent one after another. If one call throws, the remaining devices get
                // nothing and Result stays unset; ReactiveCommand routes the exception to
                // ThrownExceptions.
                foreach (var device in Devices.Where(d => d.IsSelected))
                {
                    await JlContext.Client.UpdatePusherFirmware(device.Model.Id, ServerAddress);
                }
                // Set only once every selected device has been sent its order. With none selected,
                // it is set at once.
                Window.Result = true;
            }, canUpdate);
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public List<IsSelectedViewModel<Device>> Devices { get; }

        public string ServerAddress
        {
            get => _serverAddress;
            set => this.RaiseAndSetIfChanged(ref _serverAddress, value);
        }

        public ReactiveCommand<Unit, Unit> Update { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
