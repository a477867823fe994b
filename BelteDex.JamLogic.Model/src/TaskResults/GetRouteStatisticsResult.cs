/*
 * Carries SegmentStatistics and a TravelTimeState for a route, plus a string identifier, as the
 * result of the GetRouteStatistics task.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetRouteStatisticsTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetRouteStatisticsResult : TaskResult
    {
        public GetRouteStatisticsResult()
        {
            TaskType = TaskType.GetRouteStatistics;
        }

        public SegmentStatistics Statistics { get; set; }

        public TravelTimeState TravelTimeState { get; set; }

        /// <summary>
        /// Typed as string, unlike the System.Guid properties on other results, so no format is
        /// enforced.
        /// </summary>
        public string Guid { get; set; }
    }
}
