using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using DynamicData;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// The tasks the client follows, with their status and progress, as the server reports them.
    /// </summary>
    public class DebugTaskDetailsViewModel : ReactiveObject, IViewModel, IDisposable
    {
        private readonly IDisposable _subscription;

        public DebugTaskDetailsViewModel()
        {
            _subscription = JlContext.Client.TaskFeedbacks.Connect()
                .ObserveOn(JlContext.Scheduler)
                .Bind(out var tasks)
                .Subscribe();
            Tasks = tasks;
        }

        public IWindow Window { get; set; }

        public ReadOnlyObservableCollection<TaskFeedback> Tasks { get; }

        /// <summary>
        /// The task the window opened for, selected in the list.
        /// </summary>
        public TaskFeedback SelectedTask { get; set; }

        public void Dispose()
        {
            _subscription.Dispose();
        }
    }
}
