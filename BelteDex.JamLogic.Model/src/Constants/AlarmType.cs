/*
 * Alarm kinds with implicit numbers, from LowBattery at 0 to LampDefect at 19, so inserting a
 * member shifts every later number by one.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum AlarmType
{
    LowBattery,
    GeoFence,
    CommunicationLoss,
    Temperature,
    SlowTraffic,
    NoSpeed,
    DefectivePixel,
    DashcamVideo,
    BatteryTrend,
    DisplayChanged,
    BearingChanged,
    SideOfTheRoadChanged,
    TrafficDirectionChanged,
    DeploymentStatusChanged,
    DeviceOff,
    RouteLength,
    IncompleteRoute,
    WorkerPresence,
    PhasePlanChanged,
    LampDefect
}
