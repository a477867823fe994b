/*
 * Wraps a full Message object for an ActivateMessage task. It also holds optional
 * ActivateMessageExtendedTaskParams, and ExtendedParameters stays null unless a caller sets it.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ActivateMessageTaskParam : TaskParam
    {
        public ActivateMessageTaskParam() { TaskType = TaskType.ActivateMessage; }

        public Message Message { get; set; }

        public ActivateMessageExtendedTaskParams ExtendedParameters { get; set; }
    }
}
