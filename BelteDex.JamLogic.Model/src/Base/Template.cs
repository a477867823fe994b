using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Templates
{
    /// <summary>
    /// The hardware description of a device model. Each subclass sets Type, the kind of device it
    /// describes, in its constructor. The ProtoInclude tags identify the subtype on the wire.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(MfiTemplate))]
    [ProtoInclude(101, typeof(PtssTemplate))]
    [ProtoInclude(102, typeof(RadarDataLoggerTemplate))]
    [ProtoInclude(103, typeof(RtmsTemplate))]
    [ProtoInclude(104, typeof(SegmentInputTemplate))]
    [ProtoInclude(105, typeof(TldTemplate))]
    [ProtoInclude(106, typeof(VmsTemplate))]
    [ProtoInclude(107, typeof(WorkzoneMarkerTemplate))]
    public abstract class Template
    {
        [ProtoMember(1)]
        public ContainerType Type { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        /// <summary>
        /// Whether the device is a quick-step model.
        /// </summary>
        [ProtoMember(3)]
        public bool IsQuickStep { get; set; }
    }
}
