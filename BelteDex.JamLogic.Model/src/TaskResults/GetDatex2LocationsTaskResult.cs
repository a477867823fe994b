/*
 * Returns a sequence of Datex2Location segments and an error string from a Datex2 locations task.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TaskResults;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// The constructor tags the result TaskType.GetDatex2Locations. Every public property,
    /// ErrrorString included, is serialized implicitly.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetDatex2LocationsTaskResult : TaskResult
    {
        public GetDatex2LocationsTaskResult()
        {
            TaskType = TaskType.GetDatex2Locations;
        }

        public IEnumerable<Datex2Location> Segments { get; set; }

        public string ErrrorString { get; set; }
    }
}
