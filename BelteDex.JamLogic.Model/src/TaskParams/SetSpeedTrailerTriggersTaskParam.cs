/*
 * Task parameters that carry a speed trailer's trigger configuration, with the task type fixed at
 * construction.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    /// <summary>
    /// Sends a speed trailer its thresholds and bitmap.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class SetSpeedTrailerTriggersTaskParam : TaskParam
    {
        /// <summary>
        /// Fixing the inherited TaskType here means callers need not set it when they build these
        /// parameters.
        /// </summary>
        public SetSpeedTrailerTriggersTaskParam() { TaskType = TaskType.SetSpeedTrailerTriggers; }
        public SpeedTrailerTriggers SpeedTrailerTriggerConfig { get; set; }
    }
}
