/*
 * Adds ResetBoxInfoParameters to the status result. The GetStatus tag set by the base constructor
 * is replaced with GetResetBoxInfos, and ProtoInclude tag 120 on GetStatusResult carries the
 * subtype.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetResetBoxInfoTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetResetBoxInfoResult : GetStatusResult
    {
        public GetResetBoxInfoResult()
        {
            TaskType = TaskType.GetResetBoxInfos;
        }

        public ResetBoxInfoParameters ResetBoxInfoParameters { get; set; }
    }
}
