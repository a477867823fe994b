/*
 * Request to auto-detect a device. Unlike its siblings it uses an explicit protobuf contract with
 * fixed tags 1 to 5 instead of implicit numbering, so renaming its members leaves the wire format
 * unchanged.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.Utilities.Converters;

namespace BelteDex.JamLogic.Model.TaskParams
{
    [Serializable]
    [ProtoContract]
    public class AutoDetectDeviceTaskParam : TaskParam
    {
        public AutoDetectDeviceTaskParam()
        {
            TaskType = TaskType.AutoDetectDevice;
        }

        [ProtoMember(1)]
        public Guid Guid{ get; set; }
        [ProtoMember(2)]
        public CommunicationSetting CommunicationSetting { get; set; }
        /// <summary>
        /// Has no ProtoMember of its own, so it reaches the wire only through DeviceTypeWire under
        /// tag 3.
        /// </summary>
        public ContainerType DeviceType { get; set; }
        /// <summary>
        /// Casts the enum to long and back. A stored long with no matching ContainerType member is
        /// cast back unchecked rather than rejected.
        /// </summary>
        [ProtoMember(3)]
        long DeviceTypeWire
        {
            get { return ((long) DeviceType); }
            set { DeviceType = ((ContainerType) value); }
        }

        [ProtoMember(4)]
        public CommDevice OriginalDevice { get; set; }

        [ProtoMember(5)]
        public bool IsRefresh { get; set; }
    }
}
