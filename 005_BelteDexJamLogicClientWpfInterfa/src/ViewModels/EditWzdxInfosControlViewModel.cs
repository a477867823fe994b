using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The WZDx information of a work-zone device
    /// (IViewModelFactory.CreateEditWzdxInfosControlViewModel). Its editing members come with the
    /// WZDx window, which is not in this code.
    /// </summary>
    public class EditWzdxInfosControlViewModel : ReactiveObject, IUserControlViewModel
    {
        public EditWzdxInfosControlViewModel(EditWzdxInfosArgs args)
        {
            Device = args.Device;
        }

        public WorkzoneDevice Device { get; }
    }
}
