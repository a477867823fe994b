/*
 * Holds the sign and the message for a yes-or-no confirmation window: Yes sets the window's Result
 * to true and No sets it to false.
 */
using System.Reactive;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Asks whether the message is to be displayed on the sign; the answer is the window's Result.
    /// </summary>
    public class ConfirmDisplayMessageViewModel : ReactiveObject, IViewModel
    {
        public ConfirmDisplayMessageViewModel(ConfirmDisplayMessageArgs args)
        {
            Device = args.Device;
            Message = args.Message;
            // Window must be assigned before Yes or No runs, because each command writes
            // Window.Result when it executes.
            Yes = ReactiveCommand.Create(() => { Window.Result = true; });
            No = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public VmsDevice Device { get; }

        public Message Message { get; }

        public ReactiveCommand<Unit, Unit> Yes { get; }

        public ReactiveCommand<Unit, Unit> No { get; }
    }
}
