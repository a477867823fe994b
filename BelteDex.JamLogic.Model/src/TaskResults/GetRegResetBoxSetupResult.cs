/*
 * Wraps RegResetBoxSetupParameters as a task result. The constructor sets
 * TaskType.GetResetBoxSetup, the same value GetResetBoxSetupResult sets, so TaskType alone does
 * not tell the two apart.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetRegResetBoxSetupTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetRegResetBoxSetupResult : TaskResult
    {
        public GetRegResetBoxSetupResult()
        {
            TaskType = TaskType.GetResetBoxSetup;
        }

        public RegResetBoxSetupParameters Parameters { get; set; }
    }
}
