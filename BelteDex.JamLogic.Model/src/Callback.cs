using ProtoBuf;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// One item of the server's callback stream: a task's feedback, a task's result or a changed
    /// container (sent whole); the members not concerned are null.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Callback
    {
        public ContainerBase Container { get; set; }
        public TaskFeedback TaskFeedback { get; set; }
        public TaskResult TaskResult { get; set; }
    }
}
