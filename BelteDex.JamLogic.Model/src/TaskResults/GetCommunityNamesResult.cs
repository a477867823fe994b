/*
 * Returns two strings, AdminName and UserName, from a community-names task. The constructor sets
 * TaskType.GetCommunityNames, and protobuf-net serializes both properties implicitly.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetCommunityNamesTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetCommunityNamesResult : TaskResult
    {
        public GetCommunityNamesResult()
        {
            TaskType = TaskType.GetCommunityNames;
        }

        /// <summary>
        /// Null unless assigned. protobuf-net writes nothing for a null string.
        /// </summary>
        public string AdminName { get; set; }

        public string UserName { get; set; }
    }
}
