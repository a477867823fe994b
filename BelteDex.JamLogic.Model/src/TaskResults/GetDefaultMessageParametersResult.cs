/*
 * Wraps one MultiParameters object as the result of the default-message-parameters task. The
 * constructor tags it TaskType.GetDefaultMessageParameters so receivers can tell which task
 * produced it.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetDefaultMessageParametersTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetDefaultMessageParametersResult : TaskResult
    {
        public GetDefaultMessageParametersResult()
        {
            TaskType = TaskType.GetDefaultMessageParameters;
        }

        public MultiParameters MultiParameters { get; set; }
    }
}
