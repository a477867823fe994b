using System.Reactive;
using BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;
using BelteDex.JamLogic.Model.Containers;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// One workflow of a scheduled workflow program: Active true starts it at the program's time,
    /// false stops it. Remove takes it out of its program.
    /// </summary>
    public class ActivateWorkflowViewModel : ReactiveObject
    {
        private bool _active;

        public ActivateWorkflowViewModel(ActivateWorkflowProgramContent program, Workflow workflow, bool active)
        {
            Workflow = workflow;
            _active = active;
            Remove = ReactiveCommand.Create(() =>
            {
                program.Workflows.Remove(this);
                if (program.Control != null)
                    program.Control.HasChanged = true;
            });
        }

        public Workflow Workflow { get; }

        public bool Active
        {
            get => _active;
            set => this.RaiseAndSetIfChanged(ref _active, value);
        }

        public ReactiveCommand<Unit, Unit> Remove { get; }
    }
}
