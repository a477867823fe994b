/*
 * Asks for statistics on a RouteDevice, with a CustomRouteType, a Publish flag and a Guid held as
 * a string. Implicit numbering gives CustomRouteType 1, Guid 2, Publish 3 and Route 4.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetRouteStatisticsTaskParam : TaskParam
    {
        public GetRouteStatisticsTaskParam()
        {
            TaskType = TaskType.GetRouteStatistics;
        }

        public RouteDevice Route { get; set; }
        public RouteTypes CustomRouteType { get; set; }

        public bool Publish { get; set; }
        public string Guid{ get; set; }
    }
}
