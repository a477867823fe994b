using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.TaskParams;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Chooses the maintenance tests to run; Run closes with OK, and the main window launches them
    /// as one maintenance task and opens its report.
    /// </summary>
    public class MaintenanceParametersViewModel : ReactiveObject, IViewModel
    {
        public MaintenanceParametersViewModel(MaintenanceParametersArgs args)
        {
            Parameters = new MaintenanceTaskParam { DeviceId = args.Device.Id };
            Run = ReactiveCommand.Create(() => { Window.Result = true; });
            Cancel = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        /// <summary>
        /// The test flags the window's check boxes edit, for the device of the args.
        /// </summary>
        public MaintenanceTaskParam Parameters { get; }

        public ReactiveCommand<Unit, Unit> Run { get; }
        public ReactiveCommand<Unit, Unit> Cancel { get; }
    }
}
