/*
 * Field-device data whose properties all store through SetField, so a change notification is
 * raised only when the new value differs, and the raised name is that of the property set. The
 * copy constructor fills a new device through those same setters, so the copy starts with the
 * source's values and raises events as it is filled. The members carry their own protobuf
 * numbering, and subtypes are told apart by the include tags 200 and up.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Templates;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// A field device, with or without a communication link. Tags 200 and up identify the
    /// subtypes on the wire.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(200, typeof(CommDevice))]
    [ProtoInclude(201, typeof(CorridorDevice))]
    public abstract class Device : ContainerBase
    {
        private GpsPosition position;
        private List<Module> module;
        private Pair<DateTime?, DeviceState> state;
        private List<Automate> automates;
        private string imageUrl;
        private TravelTimeState travelTimeState;
        private string description;
        private string serialNumber;
        private Template template;
        private PushOptions pushOptions;
        private bool canSupportVip16HybridMode;
        private bool canSupportVipPush;
        private string landmark;
        private double? milePost;
        private Dictionary<int, Tuple<string, ContainerType>> routes;
        private DeviceDirection direction;
        private string road;

        protected Device()
        {
        }

        /// <summary>
        /// Copies the source's values (sharing its reference members) through the setters, so
        /// the copy raises change events for them.
        /// </summary>
        protected Device(Device device)
        {
            // Id and Name go through ContainerBase's setters, which also skip equal values: on a
            // fresh copy, a source Id of 0 raises nothing, while an Id of 7 raises "Id". Parent,
            // SharedTo and EnterpriseId are not among the copied values, so the copy keeps their
            // defaults.
            Id = device.Id;
            Name = device.Name;
            Position = device.Position;
            Module = device.Module;
            State = device.State;
            Automates = device.Automates;
            ImageUrl = device.ImageUrl;
            TravelTimeState = device.TravelTimeState;
            Description = device.Description;
            SerialNumber = device.SerialNumber;
            Template = device.Template;
            PushOptions = device.PushOptions;
            CanSupportVip16HybridMode = device.CanSupportVip16HybridMode;
            CanSupportVipPush = device.CanSupportVipPush;
            Landmark = device.Landmark;
            MilePost = device.MilePost;
            Routes = device.Routes;
            Direction = device.Direction;
            Road = device.Road;
        }

        /// <summary>
        /// protobuf-net writes a subtype's members in a nested message, so these numbers do not
        /// clash with ContainerBase's 1 to 5; each number must keep its member once data has been
        /// stored.
        /// </summary>
        [ProtoMember(1)]
        public GpsPosition Position { get => position; set => SetField(ref position, value); }

        [ProtoMember(2)]
        public List<Module> Module { get => module; set => SetField(ref module, value); }

        /// <summary>
        /// Time of the last state report and the state flags reported then.
        /// </summary>
        [ProtoMember(3)]
        public Pair<DateTime?, DeviceState> State { get => state; set => SetField(ref state, value); }

        [ProtoMember(4)]
        public List<Automate> Automates { get => automates; set => SetField(ref automates, value); }

        [ProtoMember(5)]
        public string ImageUrl { get => imageUrl; set => SetField(ref imageUrl, value); }

        [ProtoMember(6)]
        public TravelTimeState TravelTimeState { get => travelTimeState; set => SetField(ref travelTimeState, value); }

        [ProtoMember(7)]
        public string Description { get => description; set => SetField(ref description, value); }

        [ProtoMember(8)]
        public string SerialNumber { get => serialNumber; set => SetField(ref serialNumber, value); }

        [ProtoMember(9)]
        public Template Template { get => template; set => SetField(ref template, value); }

        [ProtoMember(10)]
        public PushOptions PushOptions { get => pushOptions; set => SetField(ref pushOptions, value); }

        [ProtoMember(11)]
        public bool CanSupportVip16HybridMode { get => canSupportVip16HybridMode; set => SetField(ref canSupportVip16HybridMode, value); }

        [ProtoMember(12)]
        public bool CanSupportVipPush { get => canSupportVipPush; set => SetField(ref canSupportVipPush, value); }

        [ProtoMember(13)]
        public string Landmark { get => landmark; set => SetField(ref landmark, value); }

        [ProtoMember(14)]
        public double? MilePost { get => milePost; set => SetField(ref milePost, value); }

        /// <summary>
        /// The routes the device belongs to: route id to (route name, route container type).
        /// </summary>
        [ProtoMember(15)]
        public Dictionary<int, Tuple<string, ContainerType>> Routes { get => routes; set => SetField(ref routes, value); }

        /// <summary>
        /// The traffic direction the device faces, and the road it stands on.
        /// </summary>
        [ProtoMember(16)]
        public DeviceDirection Direction { get => direction; set => SetField(ref direction, value); }

        [ProtoMember(17)]
        public string Road { get => road; set => SetField(ref road, value); }

        /// <summary>
        /// CallerMemberName fills propertyName with the calling property's name, so setting Road
        /// raises "Road" without the name being written out.
        /// </summary>
        private void SetField<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Strings compare by value, and nullable values compare by their content. List and
            // Dictionary compare by reference, so changing a list or dictionary in place and
            // setting the same instance again raises no event.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            // The field is assigned before the event is raised, so handlers that read the property
            // see the new value.
            field = value;
            RaisePropertyChanged(propertyName);
        }
    }
}
