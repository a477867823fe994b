/*
 * Base status result. Its ProtoInclude tags 120 to 123 let protobuf-net write and restore each of
 * the four derived status results as its runtime type, so those tags must stay fixed for stored
 * data to read back.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetStatusTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    [ProtoInclude(120, typeof(GetResetBoxInfoResult))]
    [ProtoInclude(121, typeof(GetDisplayInfoResult))]
    [ProtoInclude(122, typeof(GetSpeedTrailerStatusResult))]
    [ProtoInclude(123, typeof(GetVmsStatusResult))]
    public class GetStatusResult : TaskResult
    {
        /// <summary>
        /// Derived constructors run after this one and overwrite GetStatus with their own TaskType.
        /// </summary>
        public GetStatusResult()
        {
            TaskType = TaskType.GetStatus;
        }
    }
}
