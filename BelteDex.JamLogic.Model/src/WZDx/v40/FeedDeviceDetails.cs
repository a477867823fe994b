/*
 * Models a GeoJSON-shaped feed of field devices. A root FeatureCollection holds FeedInfo and a
 * list of FieldDeviceFeature items. Each feature pairs a point geometry with a properties object,
 * and each concrete device class (arrow board, camera, sign, beacon, marker) carries a shared
 * FieldDeviceCoreDetails under core_details plus its own fields. Date setters force the Utc kind,
 * so values read back through the properties are labelled UTC. All classes are also protobuf-net
 * contracts with implicitly numbered public members.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BelteDex.JamLogic.Model.WZDx.Enum;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.WZDx.v40
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WzdxSwzDeviceFeedRootObject
    {
        [JsonProperty(PropertyName = "feed_info")]
        public FeedInfo FeedInfo { get; set; }

        /// <summary>
        /// Get-only, so every serialized root says "FeatureCollection". Json.NET has no setter for
        /// it, so an incoming "type" value is not kept.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string FeatureCollection => "FeatureCollection";

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }

        /// <summary>
        /// Optional bounding box, omitted when null. The features list, in contrast, is always
        /// written.
        /// </summary>
        [JsonProperty(PropertyName = "features")]
        public List<FieldDeviceFeature> Feature { get; set; } = new();
        /// <summary>
        /// Creates both the feature list and FeedInfo, so callers can add features straight away
        /// and the output always contains feed_info and a features array, even if that array is
        /// empty.
        /// </summary>
        public WzdxSwzDeviceFeedRootObject()
        {
            Feature = new List<FieldDeviceFeature>();
            FeedInfo = new FeedInfo();
        }
    }
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FieldDeviceFeature
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Fixed GeoJSON type tag for each feature. Like the root's tag, it is write-only from
        /// Json.NET's side.
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Feature => "Feature";

        /// <summary>
        /// Typed as object, so any of the device classes below can be assigned, and Json.NET writes
        /// the members of whatever runtime type it holds. Reading JSON back gives no concrete
        /// device type here.
        /// </summary>
        [JsonProperty(PropertyName = "properties")]
        public object Device { get; set; }

        [JsonProperty(PropertyName = "geometry")]
        public GeometryPoint Geometry { get; set; }

        [JsonProperty(PropertyName = "bbox", NullValueHandling = NullValueHandling.Ignore)]
        public List<double> BoundingBox { get; set; }
    }

    /// <summary>
    /// Fields common to every device. Each device class embeds one instance under core_details. The
    /// required fields have no Ignore setting and are written even when null.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FieldDeviceCoreDetails
    {
        [JsonProperty(PropertyName = "device_type")]
        public FieldDeviceTypeV40 DeviceType { get; set; }

        [JsonProperty(PropertyName = "data_source_id")]
        public string DataSourceId { get; set; }

        [JsonProperty(PropertyName = "road_direction")]
        public DirectionV41 RoadDirection { get; set; }

        [JsonProperty(PropertyName = "road_names")]
        public List<string> RoadNames { get; set; }

        [JsonProperty(PropertyName = "device_status")]
        public FieldDeviceStatus DeviceStatus { get; set; }

        /// <summary>
        /// The backing field starts as default(DateTime) with Kind Unspecified. Only values that
        /// pass through the setter get relabelled as UTC.
        /// </summary>
        private DateTime _updateDateTime;
        [JsonProperty(PropertyName = "update_date")]
        public DateTime UpdateDateTime
        {
            get { return _updateDateTime; }
            // SpecifyKind relabels the value without converting it. For example, a Local 10:00 is
            // stored as 10:00 UTC with the same clock time, unlike the road-event setters, which
            // call ToUniversalTime for Local values.
            set { _updateDateTime = DateTime.SpecifyKind(value, DateTimeKind.Utc); }
        }

        [JsonProperty(PropertyName = "has_automatic_location")]
        public bool HasAutomaticLocation { get; set; }

        [JsonProperty(PropertyName = "name", NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        [JsonProperty(PropertyName = "description", NullValueHandling = NullValueHandling.Ignore)]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "status_messages", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> StatusMessages { get; set; }

        [JsonProperty(PropertyName = "road_event_ids", NullValueHandling = NullValueHandling.Ignore)]
        public List<string> RoadEventIds { get; set; }

        [JsonProperty(PropertyName = "milepost", NullValueHandling = NullValueHandling.Ignore)]
        public double? Milepost { get; set; }

        [JsonProperty(PropertyName = "make", NullValueHandling = NullValueHandling.Ignore)]
        public string Make { get; set; }

        [JsonProperty(PropertyName = "model", NullValueHandling = NullValueHandling.Ignore)]
        public string Model { get; set; }

        [JsonProperty(PropertyName = "serial_number", NullValueHandling = NullValueHandling.Ignore)]
        public string SerialNumber { get; set; }

        [JsonProperty(PropertyName = "firmware_version", NullValueHandling = NullValueHandling.Ignore)]
        public string FirmwareVersion { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class ArrowBoard
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "pattern")]
        public ArrowBoardPattern Pattern { get; set; }

        [JsonProperty(PropertyName = "is_moving", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsMoving { get; set; }

        [JsonProperty(PropertyName = "is_in_transport_position", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsInTransportPosition { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Camera
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "image_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Nullable counterpart of the core details' update date. A null stays null and is left out
        /// of the JSON.
        /// </summary>
        private DateTime? _imageTimestamp;
        [JsonProperty(PropertyName = "image_timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ImageTimestamp
        {
            get { return _imageTimestamp; }
            // A value that is present is relabelled as UTC with SpecifyKind, keeping its clock
            // time whatever its original Kind was.
            set { _imageTimestamp = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : null; }
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class DynamicMessageSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        /// <summary>
        /// No Ignore setting, so a sign with no message is still written with
        /// "message_multi_string": null.
        /// </summary>
        [JsonProperty(PropertyName = "message_multi_string")]
        public string MssageMultiString { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class FlashingBeacon
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "function")]
        public FlashingBeaconFunction Function { get; set; }

        [JsonProperty(PropertyName = "is_flashing", NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsFlashing { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class HybridSign
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_function")]
        public HybridSignDynamicMessageFunction DynamicMessageFunction { get; set; }

        [JsonProperty(PropertyName = "dynamic_message_text", NullValueHandling = NullValueHandling.Ignore)]
        public string DynamicMessageText { get; set; }

        [JsonProperty(PropertyName = "static_sign_text", NullValueHandling = NullValueHandling.Ignore)]
        public string StaticSignText { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class LocationMarker
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        /// <summary>
        /// Always written, null included. Each entry gives a location type and, optionally, the id
        /// of the road event it marks.
        /// </summary>
        [JsonProperty(PropertyName = "marked_locations")]
        public List<MarkedLocation> MarkedLocations { get; set; }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class MarkedLocation
    {
        [JsonProperty(PropertyName = "type")]
        public MarkedLocationTypeV40 Type { get; set; }

        [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
        public string RoadEventId { get; set; }
    }
}
