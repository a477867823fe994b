/*
 * Returns the EventLog entries from an event-logs task, tagged TaskType.GetEventLogs by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetEventLogsTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetEventLogsResult : TaskResult
    {
        public GetEventLogsResult()
        {
            TaskType = TaskType.GetEventLogs;
        }

        /// <summary>
        /// An empty sequence writes no protobuf elements. After a round trip it therefore comes
        /// back as null rather than empty.
        /// </summary>
        public IEnumerable<EventLog> Logs { get; set; }
    }
}
