/*
 * Carries a GpsPosition and a Guid that is held as a string, not as System.Guid. TaskResult
 * registers GetReverseGeocodingResult under protobuf tag 120.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetReverseGeocodingTaskParam : TaskParam
    {
        public GetReverseGeocodingTaskParam()
        {
            TaskType = TaskType.GetAutomaticPositionning;
        }

        public string Guid { get; set; }
        public GpsPosition Position { get; set; }
    }
}
