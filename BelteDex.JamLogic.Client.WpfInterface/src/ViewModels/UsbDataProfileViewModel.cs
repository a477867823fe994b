using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Templates;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The data profile of a VMS for USB export: its template and its multi-parameters (the shared
    /// defaults when the device has none).
    /// </summary>
    public class UsbDataProfileViewModel : ReactiveObject, IViewModel
    {
        public UsbDataProfileViewModel(UsbDataProfileArgs args)
        {
            Device = args.Device;
            Folder = args.Folder;
            CurrentTemplate = Device.VmsTemplate;
            CurrentMultiParameters = Device.MultiParameters ?? MultiParameters.DefaultMultiParameters;
            Close = ReactiveCommand.Create(() => Window.CloseWindow());
        }

        public IWindow Window { get; set; }

        public VmsDevice Device { get; }

        public int Folder { get; }

        public VmsTemplate CurrentTemplate { get; }

        public MultiParameters CurrentMultiParameters { get; }

        public ReactiveCommand<Unit, Unit> Close { get; }
    }
}
