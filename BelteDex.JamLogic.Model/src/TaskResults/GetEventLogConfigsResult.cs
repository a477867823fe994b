/*
 * Returns the EventLogConfiguration entries read by an event-log-configs task as one enumerable,
 * tagged TaskType.GetEventLogConfigs by the constructor.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetEventLogConfigsTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetEventLogConfigsResult : TaskResult
    {
        public GetEventLogConfigsResult()
        {
            TaskType = TaskType.GetEventLogConfigs;
        }

        /// <summary>
        /// Null until assigned, because the constructor does not create a collection.
        /// </summary>
        public IEnumerable<EventLogConfiguration> Configs { get; set; }
    }
}
