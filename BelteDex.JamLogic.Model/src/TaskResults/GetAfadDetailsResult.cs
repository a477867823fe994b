/*
 * Bundles three AfadObject query results (radio statistics, lamp status and hardware options) into
 * one task result tagged TaskType.GetAfadDetails.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.VIP16.Afad;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetAfadDetailsTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetAfadDetailsResult : TaskResult
    {
        /// <summary>
        /// protobuf-net runs this constructor on deserialization because SkipConstructor is false,
        /// so the tag survives a round trip.
        /// </summary>
        public GetAfadDetailsResult()
        {
            TaskType = TaskType.GetAfadDetails;
        }

        public AfadObject.GetRadioStats RadioStats { get; set; }

        public AfadObject.GetLampStatus LampDefect { get; set; }

        public AfadObject.GetHardwareOptions HardwareOptions { get; set; }
    }
}
