using System;

namespace BelteDex.JamLogic.Model.InputExecutor
{
    /// <summary>
    /// The Event Args for event that reports the progress of the executor
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
    public class ExecutorEventArgs : EventArgs
    {
        /// <summary>
        /// protobuf-net creates the args through this parameterless constructor when deserializing;
        /// ImplicitFields.AllPublic serializes every public property.
        /// </summary>
        public ExecutorEventArgs() { }

        /// <summary>
        /// The id of the sensor reported the position, null if the position reported by the splicer
        /// </summary>
        public string SensorId { get; set; }
    }
}
