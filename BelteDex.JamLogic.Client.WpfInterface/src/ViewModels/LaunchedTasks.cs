using System.Collections.Generic;
using BelteDex.JamLogic.Model;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    /// <summary>
    /// Matches task feedback to what each task was launched for. A feedback names its task, not
    /// its device, so the first feedback of a task names it the task of the item launched first
    /// among those still waiting.
    /// </summary>
    public class LaunchedTasks<T>
    {
        private readonly List<T> _waiting = new List<T>();
        private readonly Dictionary<int, T> _tasks = new Dictionary<int, T>();

        /// <summary>
        /// Called before the launch: the first feedback of its task can come before the launch
        /// returns.
        /// </summary>
        public void Launching(T item) => _waiting.Add(item);

        /// <summary>
        /// The server refused the launch, so no feedback comes for it.
        /// </summary>
        public void Refused(T item) => _waiting.Remove(item);

        /// <summary>
        /// True while no feedback has named the item's task.
        /// </summary>
        public bool IsWaiting(T item) => _waiting.Contains(item);

        public void ClearWaiting() => _waiting.Clear();

        /// <summary>
        /// The item whose task the feedback reports; false when it is no task launched here.
        /// </summary>
        public bool TryGetItem(TaskFeedback feedback, out T item)
        {
            if (_tasks.TryGetValue(feedback.TaskId, out item))
                return true;
            if (_waiting.Count == 0)
                return false;
            item = _tasks[feedback.TaskId] = _waiting[0];
            _waiting.RemoveAt(0);
            return true;
        }
    }
}
