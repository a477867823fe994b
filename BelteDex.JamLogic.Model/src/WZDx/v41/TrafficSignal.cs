/*
 * Field device record for a temporary traffic signal: core device details plus the signal's
 * current operating mode.
 */
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TrafficSignal
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "mode")]
        public BelteDex.JamLogic.Model.WZDx.Enum.TrafficSignalMode Mode { get; set; }
    }
}
