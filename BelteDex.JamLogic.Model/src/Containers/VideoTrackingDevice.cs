/*
 * Abstract CommDevice base for video tracking devices. The ProtoInclude tag 2000 lets protobuf-net
 * serialize and restore a BlackVueDevice through this base type.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [ProtoInclude(2000, typeof(BlackVueDevice))]
    public abstract class VideoTrackingDevice : CommDevice
    {
        protected VideoTrackingDevice() : base() { }

        /// <summary>
        /// Hands the source device to the base constructor; this class adds no state of its own to
        /// copy.
        /// </summary>
        protected VideoTrackingDevice(VideoTrackingDevice device) : base(device)
        {
        }
    }
}
