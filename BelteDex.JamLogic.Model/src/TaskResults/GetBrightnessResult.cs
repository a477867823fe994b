using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetBrightnessTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetBrightnessResult : TaskResult
    {
        /// <summary>
        /// Mode and LightOutput describe the illumination of the sign.
        /// </summary>
        public GetBrightnessResult()
        {
            TaskType = TaskType.GetBrightness;
        }

        /// <summary>
        /// Gets or sets the illumination mode.
        /// </summary>
        public DmsIllumControl Mode { get; set; }

        /// <summary>
        /// Gets or sets the illumination level.
        /// Value can be null if able read it's not supported.
        /// </summary>
        public float? LightOutput { get; set; }
    }
}
