/*
 * Asks for a route through a list of GpsPosition Waypoints, with optional distances before and
 * after, an optional RouteType, a SearchRadius, and NoLog and UseAlternateMethod flags.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class GetRoutePathTaskParam : TaskParam
    {
        public GetRoutePathTaskParam()
        {
            TaskType = TaskType.GetRoutePath;
        }

        public List<GpsPosition> Waypoints { get; set; }
        /// <summary>
        /// Nullable, so a caller can leave a distance unset. Null is distinct from 0 here, and the
        /// same holds for RouteType below.
        /// </summary>
        public int? DistanceBefore { get; set; }
        public int? DistanceAfter { get; set; }

        public RouteTypes? RouteType { get; set; }
        public bool NoLog { get; set; }
        public bool UseAlternateMethod { get; set; }
        public int SearchRadius { get; set; }
    }
}
