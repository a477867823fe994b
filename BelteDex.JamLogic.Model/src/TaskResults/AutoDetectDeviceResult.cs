/*
 * Holds the result of an automatic device detection task: an identifier, the communication setting
 * used and the devices found. protobuf-net serializes every public property implicitly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Task results class for executing AutoDetectDeviceTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class AutoDetectDeviceResult : TaskResult
    {
        /// <summary>
        /// Because SkipConstructor is false, protobuf-net runs this constructor when deserializing,
        /// so TaskType is preset before any stored value is applied.
        /// </summary>
        public AutoDetectDeviceResult()
        {
            TaskType = TaskType.AutoDetectDevice;
        }

        public Guid Guid { get; set; }

        public CommunicationSetting CommSettings { get; set; }

        public IEnumerable<DetectedDevice> DetectedDevices { get; set; }
    }
}
