/*
 * Reports traffic measured by a field sensor over a collection interval. It carries road-wide
 * speed, volume and occupancy figures plus optional per-lane figures in TrafficSensorLaneData.
 * Core device details sit in FieldDeviceCoreDetails.
 */
using Newtonsoft.Json;
using ProtoBuf;
namespace BelteDex.JamLogic.Model.WZDx.v40;

[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class TrafficSensor
{
    [JsonProperty(PropertyName = "core_details")]
    public FieldDeviceCoreDetails CoreDetails { get; set; }

    private DateTime _collectionIntervalStartDate;
    [JsonProperty(PropertyName = "collection_interval_start_date", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime CollectionIntervalStartDate
    {
        get => _collectionIntervalStartDate;
        // Unlike the RoadEvent date setters, this only relabels the kind as UTC and never converts
        // a Local value, so Local 08:00 is stored as 08:00 UTC.
        set => _collectionIntervalStartDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    private DateTime _collectionIntervalEndDate;
    [JsonProperty(PropertyName = "collection_interval_end_date", NullValueHandling = NullValueHandling.Ignore)]
    public DateTime CollectionIntervalEndDate
    {
        get => _collectionIntervalEndDate;
        // Uses the same relabel-only handling as the start date, without converting Local values.
        set => _collectionIntervalEndDate = DateTime.SpecifyKind(value, DateTimeKind.Utc);
    }

    [JsonProperty(PropertyName = "average_speed_kph", NullValueHandling = NullValueHandling.Ignore)]
    public int? AverageSpeedKph { get; set; }

    [JsonProperty(PropertyName = "volume_vph", NullValueHandling = NullValueHandling.Ignore)]
    public int? VolumeVph { get; set; }

    [JsonProperty(PropertyName = "occupancy_percent", NullValueHandling = NullValueHandling.Ignore)]
    public int? OccupancyPercent { get; set; }

    [JsonProperty(PropertyName = "lane_data", NullValueHandling = NullValueHandling.Ignore)]
    public List<TrafficSensorLaneData> LaneData { get; set; }
}


/// <summary>
/// Per-lane breakdown of the same measures, keyed by lane order and optionally tied to a road event
/// by id. Unlike the sensor totals, null measures here are written as explicit JSON nulls.
/// </summary>
[ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
public class TrafficSensorLaneData
{
    [JsonProperty(PropertyName = "road_event_id", NullValueHandling = NullValueHandling.Ignore)]
    public string RoadEventId { get; set; }

    [JsonProperty(PropertyName = "lane_order")]
    public int LaneOrder { get; set; }

    [JsonProperty(PropertyName = "average_speed_kph")]
    public int? AverageSpeedKph { get; set; }

    [JsonProperty(PropertyName = "volume_vph")]
    public int? VolumeVph { get; set; }

    [JsonProperty(PropertyName = "occupancy_percent")]
    public int? OccupancyPercent { get; set; }
}
