using System;
using System.Reactive;
using System.Threading.Tasks;
using DynamicData.Kernel;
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
    /// saved into the folder of CorridorEditorArgs.Folder, which then lists it among its children.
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
            var isNew = Corridor.Id == 0;
            if (isNew && _args.Folder != 0)
                Corridor.Parent = _args.Folder;
            Corridor.Id = await JlContext.Client.SaveContainer(Corridor, SaveContainerOptions.Full);
            // A new corridor is one of its folder's children from now on.
            if (isNew && JlContext.Client.Containers.Lookup(Corridor.Parent).ValueOrDefault() is Folder folder)
            {
                folder.Childs.Add(Tuple.Create(Corridor.Type, Corridor.Id));
                await JlContext.Client.SaveContainer(folder, SaveContainerOptions.Full);
            }
            _args.Corridor = Corridor;
            Window.Result = true;
        }
    }
}
