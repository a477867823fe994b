/*
 * Mirrors the client's task feedback change stream into a read-only collection for UI binding,
 * applying each change on the context scheduler so bound views are updated on that scheduler's
 * thread.
 */
using System.Collections.ObjectModel;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using DynamicData;
using ReactiveUI;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class TaskListViewModel : ReactiveObject, IUserControlViewModel
    {
        private ReadOnlyObservableCollection<TaskFeedback> _tasks;

        public TaskListViewModel()
        {
            // Bind assigns _tasks directly, bypassing the property setter, so no change
            // notification is raised for the initial collection.
            JlContext.Client.TaskFeedbacks.Connect()
                .ObserveOn(JlContext.Scheduler)
                .Bind(out _tasks)
                .SubscribeEx();
        }

        public ReadOnlyObservableCollection<TaskFeedback> Tasks
        {
            get => _tasks;
            set => this.RaiseAndSetIfChanged(ref _tasks, value);
        }
    }
}
