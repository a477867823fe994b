using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace BelteDex.JamLogic.Model.WZDx.Enum;

#region SpatialVerification

/// <summary>
/// Specifies how a location was validated.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum SpatialVerification
{
    /// <summary>
    /// Medium precision.
    /// The location was determined from analyzing and extrapolating from a GPS Track or Video/Image Stream.
    /// </summary>
    [EnumMember(Value = "estimated")]
    Estimated,

    /// <summary>
    /// High precision.
    /// The data was collected with a surveyor or construction grade GPS.
    /// </summary>
    [EnumMember(Value = "verified")]
    Verified,

    /// <summary>
    /// Not verified. Not a WZDx value; stored activities use it for locations and dates that
    /// were not verified.
    /// </summary>
    [EnumMember(Value = "non-verified")]
    NonVerified,
}

#endregion SpatialVerification

#region RestrictionTypeV41

/// <summary>
/// Defines the type of restrictions that can be applied to the road.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
[System.Flags]
public enum RestrictionTypeV41
{
    /// <summary>
    /// The text in each EnumMember is what StringEnumConverter writes and accepts in JSON. Renaming
    /// the C# member is invisible on the wire, but editing the string changes the published feed
    /// and stops older text from parsing. Members carry no explicit numbers, so this first one is 0
    /// and each later one counts up by one in declaration order.
    /// </summary>
    [EnumMember(Value = "local-access-only")]
    LocalAccessOnly,

    [EnumMember(Value = "no-trucks")]
    NoTrucks,

    [EnumMember(Value = "travel-peak-hours-only")]
    TravelPeakHoursOnly,

    /// <summary>
    /// Hov3 is declared before Hov2, so its numeric value is lower. Swapping these two changes any
    /// stored or compared integer, while the JSON text stays the same.
    /// </summary>
    [EnumMember(Value = "hov-3")]
    Hov3,

    [EnumMember(Value = "hov-2")]
    Hov2,

    [EnumMember(Value = "no-parking")]
    NoParking,

    [EnumMember(Value = "reduced-width")]
    ReducedWidth,

    [EnumMember(Value = "reduced-height")]
    ReducedHeight,

    [EnumMember(Value = "reduced-length")]
    ReducedLength,

    [EnumMember(Value = "reduced-weight")]
    ReducedWeight,

    [EnumMember(Value = "axle-load-limit")]
    AxleLoadLimit,

    [EnumMember(Value = "gross-weight-limit")]
    GrossWeightLimit,

    [EnumMember(Value = "towing-prohibited")]
    TowingProhibited,

    [EnumMember(Value = "permitted-oversize-loads-prohibited")]
    PermittedOversizeLoadsProhibited,

    [EnumMember(Value = "no-passing")]
    NoPassing,
}

#endregion RestrictionTypeV41

#region TrafficSignalMode

/// <summary>
/// For work the affects traffic signals, how do those signals operate.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum TrafficSignalMode
{
    /// <summary>
    /// The StringEnumConverter on this enum makes it serialize as the hyphenated strings below
    /// rather than as integers.
    /// </summary>
    [EnumMember(Value = "blank")]
    Blank,

    [EnumMember(Value = "flashing-red")]
    FlashingRed,

    [EnumMember(Value = "flashing-yellow")]
    FlashingYellow,

    [EnumMember(Value = "fully-actuated")]
    FullyActuated,

    [EnumMember(Value = "manual")]
    Manual,

    [EnumMember(Value = "pre-timed")]
    PreTimed,

    [EnumMember(Value = "semi-actuated")]
    SemiActuated,

    /// <summary>
    /// Unknown is declared last, so it is not the default value of this type. An unset field holds
    /// Blank, not Unknown.
    /// </summary>
    [EnumMember(Value = "unknown")]
    Unknown
}

#endregion TrafficSignalMode

#region UnitOfMeasurement

/// <summary>
/// The unit of measurement of a value.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum UnitOfMeasurement
{
    /// <summary>
    /// Length and weight units share this one enum. Nothing here ties a unit to a kind of value, so
    /// callers must pair, for example, Tons only with a weight.
    /// </summary>
    [EnumMember(Value = "feet")]
    Feet,

    [EnumMember(Value = "inches")]
    Inches,

    [EnumMember(Value = "centimeters")]
    Centimeters,

    [EnumMember(Value = "pounds")]
    Pounds,

    [EnumMember(Value = "tons")]
    Tons,

    [EnumMember(Value = "kilograms")]
    Kilograms
}

#endregion UnitOfMeasurement

#region VehicleImpact

/// <summary>
/// Lists the available vehicle impact types
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum VehicleImpact
{
    /// <summary>
    /// Unknown is declared last here too, so a default VehicleImpact is AllLanesClosed.
    /// </summary>
    [EnumMember(Value = "all-lanes-closed")]
    AllLanesClosed,

    [EnumMember(Value = "some-lanes-closed")]
    SomeLanesClosed,

    [EnumMember(Value = "all-lanes-open")]
    AllLanesOpen,

    [EnumMember(Value = "alternating-one-way")]
    AlternatingOneWay,

    [EnumMember(Value = "some-lanes-closed-merge-left")]
    SomeLanesClosedMergeLeft,

    [EnumMember(Value = "some-lanes-closed-merge-right")]
    SomeLanesClosedMergeRight,

    [EnumMember(Value = "all-lanes-open-shift-left")]
    AllLanesOpenShiftLeft,

    [EnumMember(Value = "all-lanes-open-shift-right")]
    AllLanesOpenShiftRight,

    [EnumMember(Value = "some-lanes-closed-split")]
    SomeLanesClosedSplit,

    [EnumMember(Value = "flagging")]
    Flagging,

    [EnumMember(Value = "temporary-traffic-signal")]
    TemporaryTrafficSignal,

    /// <summary>
    /// When reading, a string that matches none of these EnumMember values makes Newtonsoft throw
    /// rather than fall back to Unknown.
    /// </summary>
    [EnumMember(Value = "unknown")]
    Unknown,
}

#endregion VehicleImpact

#region WorkTypeName

/// <summary>
/// Defines the different types of work that can be performed on a road.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum WorkTypeName
{
    [EnumMember(Value = "maintenance")]
    Maintenance,

    [EnumMember(Value = "minor-road-defect-repair")]
    MinorRoadDefectRepair,

    [EnumMember(Value = "roadside-work")]
    RoadsideWork,

    [EnumMember(Value = "overhead-work")]
    OverheadWork,

    [EnumMember(Value = "below-road-work")]
    BelowRoadWork,

    [EnumMember(Value = "barrier-work")]
    BarrierWork,

    [EnumMember(Value = "surface-work")]
    SurfaceWork,

    [EnumMember(Value = "painting")]
    Painting,

    [EnumMember(Value = "roadway-relocation")]
    RoadwayRelocation,

    [EnumMember(Value = "roadway-creation")]
    RoadwayCreation,
}

#endregion WorkTypeName

#region WorkZoneType

/// <summary>
/// Defines whether a work zone is static or moving.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum WorkZoneType
{
    /// <summary>
    /// Static is the default value of this type, so a zone whose type was never set serializes as
    /// "static".
    /// </summary>
    [EnumMember(Value = "static")]
    Static,

    [EnumMember(Value = "moving")]
    Moving,

    [EnumMember(Value = "planned-moving-area")]
    PlannedMovingArea,
}

#endregion WorkZoneType

#region WorkerPresenceConfidence

/// <summary>
/// The level of confidence in the worker presence information for a work zone.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum WorkerPresenceConfidence
{
    /// <summary>
    /// Low is the default value here, so an unset confidence is written as "low" and not left out.
    /// </summary>
    [EnumMember(Value = "low")]
    Low,

    [EnumMember(Value = "medium")]
    Medium,

    [EnumMember(Value = "high")]
    High
}

#endregion WorkerPresenceConfidence

#region WorkerPresenceDefinition

/// <summary>
/// Options used in defining what counts as worker presence in a work zone.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum WorkerPresenceDefinition
{
    /// <summary>
    /// Each member is a single value, and this enum has no Flags attribute. Expressing several
    /// definitions at once needs a collection of them.
    /// </summary>
    [EnumMember(Value = "workers-in-work-zone-working")]
    WorkersInWorkZoneWorking,

    [EnumMember(Value = "workers-in-work-zone-not-working")]
    WorkersInWorkZoneNotWorking,

    [EnumMember(Value = "mobile-equipment-in-work-zone-moving")]
    MobileEquipmentInWorkZoneMoving,

    [EnumMember(Value = "mobile-equipment-in-work-zone-not-moving")]
    MobileEquipmentInWorkZoneNotMoving,

    [EnumMember(Value = "fixed-equipment-in-work-zone")]
    FixedEquipmentInWorkZone,

    [EnumMember(Value = "humans-behind-barrier")]
    HumansBehindBarrier,

    [EnumMember(Value = "humans-in-right-of-way")]
    HumansInRightOfWay
}

#endregion WorkerPresenceDefinition

#region WorkerPresenceMethod

/// <summary>
/// Options used in defining the effective worker presnce method for a work zone. There is an order of precedence defined between the method options.
/// </summary>
[JsonConverter(typeof(StringEnumConverter))]
public enum WorkerPresenceMethod
{
    /// <summary>
    /// Declaration order sets the numeric values only. The precedence between methods named in the
    /// summary is not encoded in these numbers.
    /// </summary>
    [EnumMember(Value = "camera-monitoring")]
    CameraMonitoring,

    [EnumMember(Value = "arrow-board-present")]
    ArrowBoardPresent,

    [EnumMember(Value = "cones-present")]
    ConesPresent,

    [EnumMember(Value = "maintenance-vehicle-present")]
    MaintenanceVehiclePresent,

    [EnumMember(Value = "wearables-present")]
    WearablesPresent,

    [EnumMember(Value = "mobile-device-present")]
    MobileDevicePresent,

    [EnumMember(Value = "check-in-app")]
    CheckInApp,

    [EnumMember(Value = "check-in-verbal")]
    CheckInVerbal,

    /// <summary>
    /// Scheduled is declared last, so it has the highest numeric value of this enum.
    /// </summary>
    [EnumMember(Value = "scheduled")]
    Scheduled,
}

/// <summary>
/// The full WZDx Feed file returns all road event data within the feed's boundary.
/// The Limited WZDx Feed file returns only Work Zone data from Acceptable Quality
/// Work Zone Messaging (AQWM) work zones within the feed's boundary.
/// </summary>
public enum WzdxFeedOptions
{
    /// <summary>
    /// The full WZDx Feed file returns all road event data within the feed's boundary.
    /// </summary>
    Full,

    /// <summary>
    /// The Limited WZDx Feed file returns only Work Zone data from Acceptable Quality
    /// Work Zone Messaging (AQWM) work zones within the feed's boundary.
    /// </summary>
    Limited,
}

#endregion WorkerPresenceMethod

#region YesNo

/// <summary>
/// A generic Yes/No/Uknown type for YesNoUnknown normalized types
/// </summary>
public enum YesNo
{
    /// <summary>
    /// Unknown (default)
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// Enum representing true
    /// </summary>
    Yes,

    /// <summary>
    /// Enum representing false
    /// </summary>
    No,
}

#endregion YesNo
