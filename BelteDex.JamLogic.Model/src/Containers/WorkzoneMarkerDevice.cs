/*
 * Represents a workzone marker as a CommDevice whose only addition is Type, which reports
 * ContainerType.WorkzoneMarker and is ignored by protobuf-net.
 */
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    using System;
    using JamLogic.Model.Utility;
    using ProtoBuf;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WorkzoneMarkerDevice : CommDevice
    {
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.WorkzoneMarker;
    }
}
