/*
 * JSON shape of one device record, mapped field by field through Newtonsoft JsonProperty names,
 * with its per-lane readings in Lanes. Absent JSON properties leave defaults: zero, false,
 * DateTime.MinValue, or null for references. SpeedLimit is nullable, so a missing limit stays
 * distinguishable from zero.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BelteDex.JamLogic.Model.BrinoDex;
public class BrinoDexDevice
{
    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("deviceType")]
    public string DeviceType { get; set; }

    [JsonProperty("deviceManufacturer")]
    public string DeviceManufacturer { get; set; }

    /// <summary>
    /// Stored as float, which keeps about seven significant digits, so fine coordinate fractions
    /// may be rounded.
    /// </summary>
    [JsonProperty("latitude")]
    public float Latitude { get; set; }

    [JsonProperty("longitude")]
    public float Longitude { get; set; }

    [JsonProperty("roadway")]
    public string Roadway { get; set; }

    [JsonProperty("locationDescription")]
    public string LocationDescription { get; set; }

    [JsonProperty("secondaryLocationDescription")]
    public string SecondaryLocationDescription { get; set; }
    
    [JsonProperty("milepost")]
    public float Milepost { get; set; }

    [JsonProperty("installedDirection")]
    public string InstalledDirection { get; set; }

    [JsonProperty("sideOfTheRoad")]
    public string SideOfTheRoad { get; set; }

    [JsonProperty("bothDirections")]
    public bool BothDirections { get; set; }

    [JsonProperty("status")]
    public string Status { get; set; }

    [JsonProperty("statusReason")]
    public string StatusReason { get; set; }

    /// <summary>
    /// Non-nullable, so a JSON null here makes Newtonsoft throw rather than yield a default.
    /// </summary>
    [JsonProperty("lastDataCollectionDate")]
    public DateTime LastDataCollectionDate { get; set; }

    [JsonProperty("url")]
    public string Url { get; set; }

    [JsonProperty("message")]
    public string Message { get; set; }
    
    [JsonProperty("speedLimit")]
    public int? SpeedLimit { get; set;}

    /// <summary>
    /// Null, not empty, when the JSON has no "lanes" property.
    /// </summary>
    [JsonProperty("lanes")]
    public List<BrinoDexLane> Lanes { get; set; }
}
