/*
 * Lets the user pick the default message of a VmsDevice from the messages the client holds, sorted
 * by name. The current default is preselected. ClearSelection empties the choice. Save writes the
 * chosen message's id, or null when nothing is chosen, into the device and saves it to the server
 * before closing with a true result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Chooses the default message of a sign among the messages the client holds; saving stores
    /// the message's id in the device (VmsDevice.DefaultMessage) on the server. No message clears it.
    /// </summary>
    public class DefaultMessagesVmsViewModel : ReactiveObject, IViewModel
    {
        private readonly VmsDevice _device;
        private Message _selectedMessage;

        public DefaultMessagesVmsViewModel(DefaultMessagesVmsArgs args)
        {
            _device = args.Device as VmsDevice;
            // The list is taken once at construction, so messages added to the client later do not
            // appear while the window is open.
            Messages = JlContext.Client.Containers.Items.OfType<Message>().OrderBy(t => t.Name).ToList();
            // The message whose id equals the device's DefaultMessage is preselected; when the
            // device is null, DefaultMessage is null or no message matches, nothing is selected.
            _selectedMessage = Messages.FirstOrDefault(t => t.Id == _device?.DefaultMessage);
            // Whether Save can run is fixed here: it stays disabled when args.Device is not a
            // VmsDevice, because _device is then null.
            Save = ReactiveCommand.CreateFromTask(OnSave, Observable.Return(_device != null));
            ClearSelection = ReactiveCommand.Create(() => { SelectedMessage = null; });
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public string DeviceName => _device?.Name;

        public List<Message> Messages { get; }

        public Message SelectedMessage
        {
            get => _selectedMessage;
            set => this.RaiseAndSetIfChanged(ref _selectedMessage, value);
        }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> ClearSelection { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task OnSave()
        {
            // With no selection the stored id becomes null, which clears the default.
            // Window.Result is set only after the save completes, so a failing save leaves the
            // window open.
            _device.DefaultMessage = SelectedMessage?.Id;
            await JlContext.Client.SaveContainer(_device, SaveContainerOptions.SaveContainer);
            Window.Result = true;
        }
    }
}
