/*
 * Field device record for a camera, with core details, an optional image link and an optional
 * image time.
 */
using Newtonsoft.Json;
using ProtoBuf;
using System;

namespace BelteDex.JamLogic.Model.WZDx.v41
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class Camera
    {
        [JsonProperty(PropertyName = "core_details")]
        public FieldDeviceCoreDetails CoreDetails { get; set; }

        [JsonProperty(PropertyName = "image_url", NullValueHandling = NullValueHandling.Ignore)]
        public string ImageUrl { get; set; }

        /// <summary>
        /// Backing store that keeps the image time labelled as UTC.
        /// </summary>
        private DateTime? _imageTimestamp;

        [JsonProperty(PropertyName = "image_timestamp", NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? ImageTimestamp
        {
            get => _imageTimestamp;
            // SpecifyKind only relabels the Kind and does not shift the clock, so a Local 08:00
            // value is stored as 08:00 UTC. Null passes through unchanged.
            set => _imageTimestamp = value.HasValue ? DateTime.SpecifyKind(value.Value, DateTimeKind.Utc) : null;
        }
    }
}
