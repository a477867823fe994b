/*
 * Task progress as protobuf contracts: TaskFeedback names the task, its type and status, and holds
 * a TaskFeedbackDetails whose TaskProgress entries pair status text with a percentage. Implicit
 * public fields are numbered by member name, so renaming or adding a member changes the wire
 * layout.
 */
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// Progress of a launched task, pushed by the server on the callback stream.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TaskFeedback
    {
        public int TaskId { get; set; }
        public TaskType TaskType { get; set; }
        public Constants.TaskStatus Status { get; set; }
        public TaskFeedbackDetails Details { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TaskFeedbackDetails
    {
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<TaskProgress> Progress { get; set; } = new List<TaskProgress>();
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TaskProgress
    {
        public string Status { get; set; }
        public int PercentComplete { get; set; }
    }
}
