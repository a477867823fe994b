using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Edits a smart work zone folder (its alarms and traffic thresholds) and its workflow, then
    /// saves both to the server. The window edits copies of the objects of ConfigureSwzArgs.
    /// </summary>
    public class ConfigureSwzViewModel : ReactiveObject, IViewModel
    {
        public ConfigureSwzViewModel(ConfigureSwzArgs args)
        {
            Folder = args.Folder.Clone();
            Workflow = args.Workflow.Clone();
            Save = ReactiveCommand.CreateFromTask(OnSave);
            Cancel = ReactiveCommand.Create(() => { Window.Result = false; });
        }

        public IWindow Window { get; set; }

        public SwzFolder Folder { get; }

        public PythonWorkflow Workflow { get; }

        public ReactiveCommand<Unit, Unit> Save { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; }

        private async Task OnSave()
        {
            await JlContext.Client.SaveContainer(Folder, SaveContainerOptions.SaveContainer);
            if (Workflow != null)
                await JlContext.Client.SaveContainer(Workflow, SaveContainerOptions.SaveContainer);
            Window.Result = true;
        }
    }
}
