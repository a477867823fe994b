using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetDeviceDateTimeTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetDeviceDateTimeResult : TaskResult
    {
        /// <summary>
        /// The task type is GetDateTime, not one named after this class.
        /// </summary>
        public GetDeviceDateTimeResult()
        {
            TaskType = TaskType.GetDateTime;
        }

        /// <summary>
        /// Gets or sets the time zone and date time of the container.
        /// First item of the pair is the time zone and the second item is the current date time.
        /// </summary>
        /// <value>The result.</value>
        public Pair<string, DateTime> Result { get; set; }
    }
}
