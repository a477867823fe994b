/*
 * Describes one device found during auto-detection as two CommDevice values and two flags.
 * protobuf-net serializes every public property and calls the empty constructor when reading one
 * back.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Model.TaskResults
{
    /// <summary>
    /// Device found while executing AutoDetectDeviceTask.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic, SkipConstructor = false)]
    public class DetectedDevice
    {
        public DetectedDevice()
        {
        }

        public CommDevice Device { get; set; }

        public CommDevice NewDetectedDevice { get; set; }

        public bool AlreadyExist { get; set; }

        public bool IsInYardRepository { get; set; }
    }
}
