/*
 * Returns VmsPushParameters together with a Guid from a remote push service task. The constructor
 * sets TaskType.GetRemotePushServiceSetup.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing GetRemotePushServiceTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class GetRemotePushServiceResult : TaskResult
    {
        public GetRemotePushServiceResult()
        {
            TaskType = TaskType.GetRemotePushServiceSetup;
        }
        
        /// <summary>
        /// A struct, so an unset value is Guid.Empty rather than null.
        /// </summary>
        public Guid Guid { get; set; }

        public VmsPushParameters PushParams { get; set; }
    }
}
