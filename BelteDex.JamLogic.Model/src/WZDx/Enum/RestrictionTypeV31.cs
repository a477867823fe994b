/*
 * WZDx 3.1 restriction kinds as single-bit flags, so several can be combined in one value; each
 * member has its own hyphenated string.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    /// <summary>
    /// Because of [Flags], ToString lists the members in a combined value; for example, 9 prints
    /// "NoTrucks, Hov2".
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    [Flags]
    public enum RestrictionTypeV31
    {
        /// <summary>
        /// Bits start at 1 &lt;&lt; 0; for example, NoTrucks | Hov2 is 1 + 8 = 9, and
        /// LocalAccessOnly at 1 &lt;&lt; 14 is 16384; no member is 0.
        /// </summary>
        [EnumMember(Value = "no-trucks")] NoTrucks = 1 << 0,

        [EnumMember(Value = "travel-peak-hours-only")] TravelPeakHoursOnly = 1 << 1,

        [EnumMember(Value = "hov-3")] Hov3 = 1 << 2,

        [EnumMember(Value = "hov-2")] Hov2 = 1 << 3,

        [EnumMember(Value = "no-parking")] NoParking = 1 << 4,

        //0x00000020 Undefined
        [EnumMember(Value = "towing-prohibited")] TowingProhibited = 1 << 6,

        [EnumMember(Value = "permitted-oversize-loads-prohibited")] PermittedOversizeLoadsProhibited = 1 << 7,

        [EnumMember(Value = "reduced-weight")] ReducedWeight = 1 << 8,

        [EnumMember(Value = "reduced-width")] ReducedWidth = 1 << 9,

        [EnumMember(Value = "reduced-height")] ReducedHeight = 1 << 10,

        [EnumMember(Value = "reduced-length")] ReducedLength = 1 << 11,

        [EnumMember(Value = "axle-load-limit")] AxleLoadLimit = 1 << 12,

        [EnumMember(Value = "gross-weight-limit")] GrossWeightLimit = 1 << 13,

        [EnumMember(Value = "local-access-only")] LocalAccessOnly = 1 << 14
    }

}
