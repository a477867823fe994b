/*
 * Extends the status result with a DisplayInfoObject. The base constructor sets TaskType.GetStatus
 * first, and this constructor then overwrites it with GetDisplayInfo. Subtype serialization relies
 * on ProtoInclude tag 121 on GetStatusResult.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VIP16.Common;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetDisplayInfoTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetDisplayInfoResult : GetStatusResult
    {
        public GetDisplayInfoResult()
        {
            TaskType = TaskType.GetDisplayInfo;
        }

        public DisplayInfoObject DisplayInfo { get; set; }
    }
}
