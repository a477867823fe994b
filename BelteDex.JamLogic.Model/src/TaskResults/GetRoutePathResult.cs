/*
 * Returns a route path as a byte sequence, plus an optional route length and the name of the
 * service used, tagged TaskType.GetRoutePath.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetRoutePathTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetRoutePathResult : TaskResult
    {
        public GetRoutePathResult()
        {
            TaskType = TaskType.GetRoutePath;
        }

        public IEnumerable<byte> Path { get; set; }

        /// <summary>
        /// Nullable, so a missing length stays distinct from a length of zero.
        /// </summary>
        public uint? RouteLength { get; set; }

        public string ServiceUsed { get; set; }
    }
}
