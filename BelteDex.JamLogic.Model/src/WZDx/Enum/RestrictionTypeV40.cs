/*
 * WZDx 4.0 restriction kinds numbered 0 to 13, with the same fourteen strings as
 * RestrictionTypeV31 but in a different order and numbering.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum
{
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    [Flags]
    public enum RestrictionTypeV40
    {
        /// <summary>
        /// LocalAccessOnly is 0 and therefore the default, whereas in RestrictionTypeV31 it is the
        /// bit 1 &lt;&lt; 14 = 16384.
        /// </summary>
        [EnumMember(Value = "local-access-only")]
        LocalAccessOnly = 0,
        [EnumMember(Value = "no-trucks")]
        NoTrucks = 1,
        [EnumMember(Value = "travel-peak-hours-only")]
        TravelPeakHoursOnly = 2,
        [EnumMember(Value = "hov-3")]
        Hov3 = 3,
        [EnumMember(Value = "hov-2")]
        Hov2 = 4,
        [EnumMember(Value = "no-parking")]
        NoParking = 5,
        /// <summary>
        /// ReducedWidth is 6 here but 512 in RestrictionTypeV31, so values map between the two
        /// enums by string, not by integer.
        /// </summary>
        [EnumMember(Value = "reduced-width")]
        ReducedWidth = 6,
        [EnumMember(Value = "reduced-height")]
        ReducedHeight = 7,
        [EnumMember(Value = "reduced-length")]
        ReducedLength = 8,
        [EnumMember(Value = "reduced-weight")]
        ReducedWeight = 9,
        [EnumMember(Value = "axle-load-limit")]
        AxleLoadLimit = 10,
        [EnumMember(Value = "gross-weight-limit")]
        GrossWeightLimit = 11,
        [EnumMember(Value = "towing-prohibited")]
        TowingProhibited = 12,
        [EnumMember(Value = "permitted-oversize-loads-prohibited")]
        PermittedOversizeLoadsProhibited = 13,
    }
}
