/*
 * JSON shape of one route between two points, given both as latitude/longitude pairs and as
 * mileposts. It carries length, expected and calculated travel times, the last collection time and
 * an optional GeoJSON geometry. Value-type members default to zero or DateTime.MinValue when their
 * JSON property is absent, and GeoLocation stays null.
 */
using System;

namespace BelteDex.JamLogic.Model.BrinoDex;
    
    using Newtonsoft.Json;

    public class BrinoDexRoute
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("roadway")]
        public string Roadway { get; set; }

        [JsonProperty("direction")]
        public string Direction { get; set; }

        /// <summary>
        /// Endpoints are floats, so coordinates keep only about seven significant digits.
        /// </summary>
        [JsonProperty("startLatitude")]
        public float StartLatitude { get; set; }

        [JsonProperty("startLongitude")]
        public float StartLongitude { get; set; }
        
        [JsonProperty("endLatitude")]
        public float EndLatitude { get; set; }

        [JsonProperty("endLongitude")]
        public float EndLongitude { get; set; }

        [JsonProperty("startMilepost")]
        public float StartMilepost { get; set; }

        [JsonProperty("endMilepost")]
        public float EndMilepost { get; set; }

        /// <summary>
        /// Whole meters only; a fractional JSON number would fail to convert to int.
        /// </summary>
        [JsonProperty("routeLengthInMeters")]
        public int RouteLengthInMeters { get; set; }

        /// <summary>
        /// Expected and calculated times share the same unit, whole seconds, so they can be
        /// compared directly.
        /// </summary>
        [JsonProperty("expectedTravelTimeInSeconds")]
        public int ExpectedTravelTimeInSeconds { get; set; }

        [JsonProperty("calculatedTravelTimeInSeconds")]
        public int CalculatedTravelTimeInSeconds { get; set; }

        [JsonProperty("lastDataCollectionDate")]
        public DateTime LastDataCollectionDate { get; set; }

        /// <summary>
        /// Nested GeoJSON Feature; its Coordinates list carries the route shape, separate from the
        /// start/end points above.
        /// </summary>
        [JsonProperty("geoLocation")]
        public BrinoDexGeoJson GeoLocation { get; set; }

        [JsonProperty("includeManagedLaneData")]
        public bool IncludeManagedLaneData { get; set; }
    }
