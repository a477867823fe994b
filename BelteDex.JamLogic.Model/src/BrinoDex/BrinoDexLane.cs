/*
 * One lane's readings inside a device record. Speed, volume and occupancy are nullable, so lanes
 * without a reading stay null rather than zero.
 */
using Newtonsoft.Json;

namespace BelteDex.JamLogic.Model.BrinoDex;
public class BrinoDexLane
{
    
    [JsonProperty("direction")]
    public string Direction { get; set; }

    [JsonProperty("speed")]
    public float? Speed { get; set; }

    [JsonProperty("volume")]
    public int? Volume { get; set; }

    [JsonProperty("occupancy")]
    public float? Occupancy { get; set; }
    
    [JsonProperty("engLaneNum")]
    public int EngLaneNum { get; set; }
    
    /// <summary>
    /// The JSON "laneNum" lands in JamLogicLane, not a same-named property.
    /// </summary>
    [JsonProperty("laneNum")]
    public int JamLogicLane { get; set; }

    [JsonProperty("laneType")]
    public string LaneType { get; set; }
}
