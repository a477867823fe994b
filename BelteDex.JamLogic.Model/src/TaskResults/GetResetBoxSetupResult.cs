/*
 * Wraps one ResetBoxSetupParameters object as the result of the reset box setup task. The
 * constructor tags it TaskType.GetResetBoxSetup.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetResetBoxSetupTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetResetBoxSetupResult : TaskResult
    {
        public GetResetBoxSetupResult()
        {
            TaskType = TaskType.GetResetBoxSetup;
        }

        public ResetBoxSetupParameters Parameters { get; set; }
    }
}
