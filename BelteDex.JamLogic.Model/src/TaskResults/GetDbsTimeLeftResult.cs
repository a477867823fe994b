/*
 * Wraps a single DbsTimeLeft value as the result of the GetDbsTimeLeft task. The constructor sets
 * the TaskType, and protobuf-net serializes the public property implicitly.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetDbsTimeLeftTask
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetDbsTimeLeftResult : TaskResult
    {
        public GetDbsTimeLeftResult()
        {
            TaskType = TaskType.GetDbsTimeLeft;
        }

        public DbsTimeLeft DbsTimeLeftStatus { get; set; }
    }
}
