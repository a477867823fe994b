/*
 * Keeps the organisation id and the device from the args for the window to bind to, and offers
 * Close; nothing here reads from the server.
 */
using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The program schedules of a device in an organization.
    /// </summary>
    public class ProgramSchedulerManagerViewModel : ReactiveObject, IViewModel
    {
        public ProgramSchedulerManagerViewModel(ProgramSchedulerManagerArgs args)
        {
            EnterpriseId = args.EnterpriseId;
            Device = args.Device;
            // Close reads Window only when it runs, so Window has to be set before the command is
            // executed.
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public int EnterpriseId { get; }

        public Device Device { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}
