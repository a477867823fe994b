/*
 * Wraps one VmsControlParameters object as the result of a control-parameters task, with TaskType
 * fixed to GetControlParams by the constructor.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetControlParamsTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetControlParamsResult : TaskResult
    {
        public GetControlParamsResult()
        {
            TaskType = TaskType.GetControlParams;
        }

        /// <summary>
        /// The only payload. It stays null unless the producer assigns it.
        /// </summary>
        public VmsControlParameters ControlParams { get; set; }
    }
}
