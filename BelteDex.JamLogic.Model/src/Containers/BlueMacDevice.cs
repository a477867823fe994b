/*
 * Declares a communication device that adds no state and only reports ContainerType.BlueMacDevice;
 * CommDevice registers it under protobuf tag 2002.
 */
using System;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public sealed class BlueMacDevice : CommDevice //must be derived from CommDevice
    {
        public BlueMacDevice()
        {
        }

        [ProtoIgnore]
        public override Constants.ContainerType Type => Constants.ContainerType.BlueMacDevice;
    }
}
