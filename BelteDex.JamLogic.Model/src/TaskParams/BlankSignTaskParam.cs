/*
 * Request to blank the sign. Besides the TaskType set by its constructor, it carries only
 * ActivationInformation, as implicit field 1.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class BlankSignTaskParam : TaskParam
    {
        public BlankSignTaskParam() { TaskType = TaskType.BlankSign; }
        public string ActivationInformation { get; set; }
    }
}
