/*
 * Adds SpeedTrailerStatusParameters to the status result. This constructor runs after the base one
 * and replaces GetStatus with GetSpeedTrailerStatus. ProtoInclude tag 122 on GetStatusResult lets
 * the subtype round-trip.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetSpeedTrailerStatusTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetSpeedTrailerStatusResult : GetStatusResult
    {
        public GetSpeedTrailerStatusResult()
        {
            TaskType = TaskType.GetSpeedTrailerStatus;
        }

        public SpeedTrailerStatusParameters SpeedTrailerStatusParam { get; set; }
    }
}
