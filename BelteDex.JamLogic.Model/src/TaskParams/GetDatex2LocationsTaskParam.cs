/*
 * Asks for Datex2 locations filtered by RouteType, a GpsPosition polygon and a sequence of Ids,
 * with an IsEditing flag. Implicit numbering by name gives Ids 1, IsEditing 2, Polygon 3 and
 * RouteType 4.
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
    public class GetDatex2LocationsTaskParam : TaskParam
    {
        public GetDatex2LocationsTaskParam()
        {
            TaskType = TaskType.GetDatex2Locations;
        }

        public RouteTypes RouteType { get; set; }
        public IEnumerable<GpsPosition> Polygon { get; set; }
        public IEnumerable<string> Ids { get; set; }
        public bool IsEditing { get; set; }
    }
}
