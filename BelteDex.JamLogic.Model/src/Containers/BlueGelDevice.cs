/*
 * Declares a communication device that adds no state and only reports ContainerType.BlueGelDevice;
 * CommDevice registers it under protobuf tag 2001.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public sealed class BlueGelDevice : CommDevice //must be derived from CommDevice
    {
        public BlueGelDevice()
        {
        }

        [ProtoIgnore]
        public override Constants.ContainerType Type => Constants.ContainerType.BlueGelDevice;
    }
}
