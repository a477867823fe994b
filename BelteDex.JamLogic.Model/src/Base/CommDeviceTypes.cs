/*
 * Declares the communicating device types that add nothing to CommDevice but their container type,
 * plus InputDevice, which adds a travel-time offset and is the base of SegmentInputDevice. Each
 * Type override is computed from the class and marked ProtoIgnore, so a device's kind travels on
 * the wire as its subtype rather than as a field. InputDevice's offset setter notifies listeners
 * only when the value really changes.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    // The communicating devices that have no settings of their own beyond CommDevice.

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class HarDevice : CommDevice
    {
        /// <summary>
        /// Type is not serialized; a device read back from the wire gets it again from the class it
        /// is deserialized into.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Har;
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class JanusModDevice : CommDevice
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.JanusMod;
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class LightTowerDevice : CommDevice
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.LightTower;
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ModemDevice : CommDevice
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Modem;
    }

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class MfiDevice : CommDevice
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Mfi;
    }

    /// <summary>
    /// A device fed by an input link; its kind of input is the InputType of its
    /// InputCommunicationSetting. Tag 3000 identifies the segment subtype on the wire.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(3000, typeof(SegmentInputDevice))]
    public class InputDevice : CommDevice
    {
        private long travelTimeOffset;

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Input;

        /// <summary>
        /// Member numbers are counted per type in the protobuf-net inheritance, so this 1 does not
        /// clash with CommDevice's own member 1.
        /// </summary>
        [ProtoMember(1)]
        public long TravelTimeOffset
        {
            get => travelTimeOffset;
            set
            {
                // Setting the same offset again returns here, so bindings see no change
                // notification for it.
                if (travelTimeOffset == value)
                    return;
                travelTimeOffset = value;
                RaisePropertyChanged(ContainerProperty.TravelTimeOffset);
            }
        }
    }
}
