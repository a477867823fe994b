using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The WZDx information window of a work zone: a copy edited in EditWzdxInfosControlViewModel and
    /// saved with the work zone, its activities being relations of the container.
    /// </summary>
    public class EditWzdxInfosViewModel : ReactiveObject, IViewModel
    {
        public EditWzdxInfosViewModel(EditWzdxInfosArgs args)
        {
            Infos = JlContext.ViewModels.CreateEditWzdxInfosControlViewModel(new EditWzdxInfosArgs(args.Device.Clone()));
            Save = ReactiveCommand.CreateFromTask(OnSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public EditWzdxInfosControlViewModel Infos { get; }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task OnSave()
        {
            await JlContext.Client.SaveContainer(Infos.Device, SaveContainerOptions.Full);
            Window.Result = true;
        }
    }
}
