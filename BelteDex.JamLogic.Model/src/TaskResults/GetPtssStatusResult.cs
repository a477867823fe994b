/*
 * Carries TrafficLightIntersections data. The constructor tags it
 * TaskType.ReceiveTrafficLightIntersection rather than a status type, so dispatch on TaskType
 * treats it as that task's result.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TrafficLight;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing ReceiveTrafficLightIntersectionTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetPtssStatusResult : TaskResult
    {
        public GetPtssStatusResult()
        {
            TaskType = TaskType.ReceiveTrafficLightIntersection;
        }

        public TrafficLightIntersections Intersections { get; set; }
    }
}
