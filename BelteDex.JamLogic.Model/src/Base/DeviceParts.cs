using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// A hardware or software part of a device, as the device reports it. For software modules
    /// Model holds "name,version" (e.g. "TMG - APC6042F,2.196.0.b").
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Module
    {
        [ProtoMember(1)]
        public ModuleType Type { get; set; }

        [ProtoMember(2)]
        public string Make { get; set; }

        [ProtoMember(3)]
        public string Model { get; set; }

        [ProtoMember(4)]
        public string Version { get; set; }
    }

    /// <summary>
    /// The push (device-initiated) settings of a device: heartbeat period in minutes, the
    /// override of it (which wins when set), and whether VMS activations are pushed.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PushOptions
    {
        [ProtoMember(1)]
        public int? HbFrequency { get; set; }

        [ProtoMember(2)]
        public int? HbOverride { get; set; }

        [ProtoMember(3)]
        public bool? ForcePushVmsActif { get; set; }
    }

    /// <summary>
    /// A task the server runs on a device by itself every Seconds, in the given period of day.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Automate
    {
        [ProtoMember(1)]
        public TaskType Type { get; set; }

        [ProtoMember(2)]
        public int Seconds { get; set; }

        [ProtoMember(3)]
        public PeriodOfDay PeriodOfDay { get; set; }

        /// <summary>
        /// The message an ActivateMessage task shows; null for other tasks.
        /// </summary>
        [ProtoMember(4)]
        public int? MessageId { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class RouteOptions
    {
        [ProtoMember(1)]
        public RouteTypes RouteType { get; set; }
    }

    /// <summary>
    /// A device related to a route; Position is its order along the route.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class RelRouteDevice
    {
        [ProtoMember(1)]
        public int Position { get; set; }

        [ProtoMember(2)]
        public int DeviceId { get; set; }

        /// <summary>
        /// Whether the route's worm value for this device is a percentage.
        /// </summary>
        [ProtoMember(3)]
        public bool IsWormValueInPercent { get; set; }
    }

    /// <summary>
    /// A variable a workflow template declares: its name and the name of its type.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class WorkflowTemplateVariable
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        [ProtoMember(3)]
        public int Id { get; set; }

        [ProtoMember(4)]
        public string Description { get; set; }

        /// <summary>
        /// The value of a variable that is not a container (number, text, mailing list, ...).
        /// </summary>
        [ProtoMember(5)]
        public string Constant { get; set; }
    }

    /// <summary>
    /// A variable of a workflow: its name and the name of its type.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class WorkflowVariable
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        /// <summary>
        /// The template variable this one gives a value to; the value is the device, message or
        /// folder id, or the constant, after the template variable's type.
        /// </summary>
        [ProtoMember(3)]
        public int WorkflowTemplateVariableId { get; set; }

        [ProtoMember(4)]
        public int? DeviceId { get; set; }

        [ProtoMember(5)]
        public int? MessageId { get; set; }

        [ProtoMember(6)]
        public int? FolderId { get; set; }

        [ProtoMember(7)]
        public string Constant { get; set; }
    }
}
