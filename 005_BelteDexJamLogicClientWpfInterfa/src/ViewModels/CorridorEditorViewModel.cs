using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using GMap.NET.WindowsPresentation;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Edits a corridor shown on the map and saves it to the server; a new corridor (no id) is
    /// saved into the folder of CorridorEditorArgs.Folder.
    /// </summary>
    public class CorridorEditorViewModel : ReactiveObject, IViewModel
    {
        private readonly CorridorEditorArgs _args;

        public CorridorEditorViewModel(CorridorEditorArgs args)
        {
            _args = args;
            Corridor = args.Corridor ?? new CorridorDevice();
            Save = ReactiveCommand.CreateFromTask(OnSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public GMapControl Map { get; set; }

        public CorridorDevice Corridor { get; }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task OnSave()
        {
            if (Corridor.Id == 0 && _args.Folder != 0)
                Corridor.Parent = _args.Folder;
            Corridor.Id = await JlContext.Client.SaveContainer(Corridor, SaveContainerOptions.Full);
            _args.Corridor = Corridor;
            Window.Result = true;
        }
    }
}
