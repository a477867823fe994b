/*
 * Builds the default table of which log types each kind of container records, and stores it in a
 * static field shared by the DeviceLogTypes partial class. Each row pairs a ContainerType, a
 * second value that is either default or a specific number, and a DeviceLogType. Some rows add a
 * fourth sub-type value that splits one log type into variants, such as ambient and cabinet
 * temperature. Nothing is looked up or filtered here; the rows are only built, in declaration
 * order, and published through _devicesDefaultType.
 */
using System.Collections.Generic;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model;

public partial class DeviceLogTypes
{
  /// <summary>
  /// Takes no input and returns nothing. Each call builds a brand-new list and replaces the
  /// reference held in _devicesDefaultType, so calling it again swaps in the whole table at once
  /// rather than appending rows. Any caller that kept the earlier collection still holds its own
  /// copy of the old rows.
  /// </summary>
  public static void LoadDefaultDeviceTypes()
  {
    // Rows stay in the order written, grouped by container under the section comments. Most rows
    // pass default as the second argument. The Input and SegmentInputDevice groups instead list
    // explicit numbers, then end with one default row for TravelTimeState. For example, Input with
    // Status appears under 4, 2, 5 and 7, so container plus log type alone does not pick a single
    // row; the second value is needed. Likewise, rows can match in the first three values and
    // differ only in the fourth. WeatherStation with Speed appears twice, once as WindAvg and once
    // as WindGust, and PythonWorkflow with Workflow appears once for each of Information, Debug,
    // Warning and Error. AsReadOnly wraps the fresh list, which nothing else references, so rows
    // cannot be added, removed or replaced through the stored collection.
    _devicesDefaultType = new List<DefaultDeviceLogTypeRow>()
    {
      // RadarDataLogger.
      new(ContainerType.RadarDataLogger, default, DeviceLogType.Status),
      new(ContainerType.RadarDataLogger, default, DeviceLogType.RadarSpeed),
      new(ContainerType.RadarDataLogger, default, DeviceLogType.RadarVehiclesCount),
      new(ContainerType.RadarDataLogger, default, DeviceLogType.TravelTimeState),
      // Rtms.
      new(ContainerType.Rtms, default, DeviceLogType.Status),
      new(ContainerType.Rtms, default, DeviceLogType.RadarSpeed),
      new(ContainerType.Rtms, default, DeviceLogType.RadarVehiclesCount),
      new(ContainerType.Rtms, default, DeviceLogType.RadarOccupancy),
      new(ContainerType.Rtms, default, DeviceLogType.RadarGap),
      new(ContainerType.Rtms, default, DeviceLogType.RadarHeadway),
      new(ContainerType.Rtms, default, DeviceLogType.VehicleClass),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarSpeed),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarVehiclesCount),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarOccupancy),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarGap),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarHeadway),
      new(ContainerType.Rtms, default, DeviceLogType.DownstreamRadarVehicleClass),
      new(ContainerType.Rtms, default, DeviceLogType.TravelTimeState),
      new(ContainerType.Rtms, default, DeviceLogType.TravelTimeStateDownstream),
      // Vms.
      new(ContainerType.Vms, default, DeviceLogType.Status),
      new(ContainerType.Vms, default, DeviceLogType.ActivationType),
      new(ContainerType.Vms, default, DeviceLogType.ActivationDetail),
      new(ContainerType.Vms, default, DeviceLogType.FullMessage),
      // Route.
      new(ContainerType.Route, default, DeviceLogType.Route),
      new(ContainerType.Route, default, DeviceLogType.RouteLength),
      new(ContainerType.Route, default, DeviceLogType.Status),
      new(ContainerType.Route, default, DeviceLogType.TravelTime),
      new(ContainerType.Route, default, DeviceLogType.TravelTimeState),
      // BluetoothSensor.
      new(ContainerType.BlueMacDevice, default, DeviceLogType.Status),
      new(ContainerType.BlueMacDevice, default, DeviceLogType.Bluetooth),
      new(ContainerType.BlueMacDevice, default, DeviceLogType.TravelTimeState),
      // Regulator.
      new(ContainerType.Regulator, default, DeviceLogType.Status),
      new(ContainerType.Regulator, default, DeviceLogType.Temperature, TemperatureLogType.Ambient),
      new(ContainerType.Regulator, default, DeviceLogType.Temperature, TemperatureLogType.Cabinet),
      new(ContainerType.Regulator, default, DeviceLogType.TravelTimeState),
      new(ContainerType.Regulator, default, DeviceLogType.ResetCounter),
      new(ContainerType.Regulator, default, DeviceLogType.LastResetType),
      // BluetoothRoute.
      new(ContainerType.BluetoothRoute, default, DeviceLogType.Status),
      new(ContainerType.BluetoothRoute, default, DeviceLogType.TravelTime),
      new(ContainerType.BluetoothRoute,default, DeviceLogType.TravelTimeState),
      // Usb Radar.
      new(ContainerType.UsbRadarLogger, default, DeviceLogType.RadarSpeed),
      new(ContainerType.UsbRadarLogger, default, DeviceLogType.RadarVehiclesCount),
      new(ContainerType.UsbRadarLogger, default, DeviceLogType.TravelTimeState),
      // Weather station.
      new(ContainerType.WeatherStation, default, DeviceLogType.Status),
      new(ContainerType.WeatherStation, default, DeviceLogType.Speed, SpeedLogType.WindAvg),
      new(ContainerType.WeatherStation, default, DeviceLogType.Speed, SpeedLogType.WindGust),
      new(ContainerType.WeatherStation, default, DeviceLogType.Direction),
      new(ContainerType.WeatherStation, default, DeviceLogType.Measurement, MeasurementLogType.WaterLevel),
      new(ContainerType.WeatherStation, default, DeviceLogType.Measurement, MeasurementLogType.PrecipitationAccumulation),
      new(ContainerType.WeatherStation, default, DeviceLogType.TravelTimeState),
      // Visibility Sensor.
      new(ContainerType.VisibilitySensor, default, DeviceLogType.Status),
      new(ContainerType.VisibilitySensor, default, DeviceLogType.Distance, DistanceLogType.Visibility),
      new(ContainerType.VisibilitySensor, default, DeviceLogType.TravelTimeState),
      // Signal Pts.
      new(ContainerType.Ptss, default, DeviceLogType.Status),
      new(ContainerType.Ptss, default, DeviceLogType.TravelTimeState),
      // Signal Tld.
      new(ContainerType.Tld, default, DeviceLogType.Status),
      new(ContainerType.Tld, default, DeviceLogType.TravelTimeState),
      new(ContainerType.Tld, default, DeviceLogType.PairedUnit),
      new(ContainerType.Tld, default, DeviceLogType.SignalStrength, SignalStrengthLogType.RadioRssi),
      new(ContainerType.Tld, default, DeviceLogType.TldEvent),
      new(ContainerType.Tld, default, DeviceLogType.PhasePlan),
      new(ContainerType.Tld, default, DeviceLogType.UnitsInfos),
      // Reset Box.
      new(ContainerType.ResetBox, default, DeviceLogType.Status),
      new(ContainerType.ResetBox, default, DeviceLogType.ResetCounter),
      new(ContainerType.ResetBox, default, DeviceLogType.TravelTimeState),
      new(ContainerType.ResetBox, default, DeviceLogType.LastResetType),
      // Digital input EXPB.
      new(ContainerType.Input, 4, DeviceLogType.Status),
      new(ContainerType.Input, 4, DeviceLogType.TravelTime),
      new(ContainerType.Input, 2, DeviceLogType.Status),
      new(ContainerType.Input, 5, DeviceLogType.Status),
      new(ContainerType.Input, 5, DeviceLogType.TravelTime),
      new(ContainerType.Input, 7, DeviceLogType.Status),
      new(ContainerType.Input, 7, DeviceLogType.TravelTime),
      new(ContainerType.Input, default, DeviceLogType.TravelTimeState),
      // Travel Time.
      new(ContainerType.SegmentInputDevice, 6, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 6, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 6, DeviceLogType.RadarSpeed),
      new(ContainerType.SegmentInputDevice, 5, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 5, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 4, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 4, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 7, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 7, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 8, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 8, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 8, DeviceLogType.RadarSpeed),
      new(ContainerType.SegmentInputDevice, 10, DeviceLogType.Route),
      new(ContainerType.SegmentInputDevice, 10, DeviceLogType.RouteLength),
      new(ContainerType.SegmentInputDevice, 10, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 10, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 10, DeviceLogType.RadarSpeed),
      new(ContainerType.SegmentInputDevice, 11, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 11, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 11, DeviceLogType.RadarSpeed),
      new(ContainerType.SegmentInputDevice, 16, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 16, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 18, DeviceLogType.Status),
      new(ContainerType.SegmentInputDevice, 18, DeviceLogType.TravelTime),
      new(ContainerType.SegmentInputDevice, 18, DeviceLogType.RadarSpeed),
      new(ContainerType.SegmentInputDevice, default, DeviceLogType.TravelTimeState),
      // Speed trailer.
      new(ContainerType.SpeedTrailer, default, DeviceLogType.Status),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.RadarSpeed),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.RadarVehiclesCount),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.ActivationDetail),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.ActivationType),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.FullMessage),
      new(ContainerType.SpeedTrailer, default, DeviceLogType.LastLocalActivationDate),
      // Corridor.
      new(ContainerType.Corridor, default, DeviceLogType.Incident),
      // PythonWorkflow log.
      new(ContainerType.PythonWorkflow, default, DeviceLogType.Workflow, WorkflowLogType.Information),
      new(ContainerType.PythonWorkflow, default, DeviceLogType.Workflow, WorkflowLogType.Debug),
      new(ContainerType.PythonWorkflow, default, DeviceLogType.Workflow, WorkflowLogType.Warning),
      new(ContainerType.PythonWorkflow, default, DeviceLogType.Workflow, WorkflowLogType.Error),
      // BlackVue.
      new(ContainerType.BlackVue, default, DeviceLogType.Position),
      new(ContainerType.BlackVue, default, DeviceLogType.Tag),
      // Light Tower.
      new(ContainerType.LightTower, default, DeviceLogType.Position),
      new(ContainerType.LightTower, default, DeviceLogType.Io),
      // Photo Radar.
      new(ContainerType.PhotoRadar, default, DeviceLogType.Status),
      new(ContainerType.PhotoRadar, default, DeviceLogType.LicensePlate),
      new(ContainerType.PhotoRadar, default, DeviceLogType.LicensePlateInfraction),
      new(ContainerType.PhotoRadar, default, DeviceLogType.Speed, SpeedLogType.Infraction),
      // MFI.
      new(ContainerType.Mfi, default, DeviceLogType.Status),
      new(ContainerType.Mfi, default, DeviceLogType.ArrowMode),
      new(ContainerType.Mfi, default, DeviceLogType.TrafficDirection),
      // Workzone Marker.
      new(ContainerType.WorkzoneMarker, default, DeviceLogType.Status),
      new(ContainerType.WorkzoneMarker, default, DeviceLogType.HeartBeat),
      // Workzone.
      new(ContainerType.Workzone, default, DeviceLogType.Route),
      new(ContainerType.Workzone, default, DeviceLogType.RouteLength),
      new(ContainerType.Workzone, default, DeviceLogType.Status),
      new(ContainerType.Workzone, default, DeviceLogType.TravelTime),
      new(ContainerType.Workzone, default, DeviceLogType.TravelTimeState),
      // Afad.
      new(ContainerType.Afad, default, DeviceLogType.Status),
      new(ContainerType.Afad, default, DeviceLogType.AfadFlaggingType),
      new(ContainerType.Afad, default, DeviceLogType.AfadUsageMode),
      new(ContainerType.Afad, default, DeviceLogType.AfadEvent),
      new(ContainerType.Afad, default, DeviceLogType.PairedUnit),
      new(ContainerType.Afad, default, DeviceLogType.SignalStrength, SignalStrengthLogType.RadioRssi),
      // Sas.
      new(ContainerType.SasTag, default, DeviceLogType.Status),
      new(ContainerType.SasTag, default, DeviceLogType.Position),
      new(ContainerType.SasTag, default, DeviceLogType.SignalStrength, SignalStrengthLogType.BleRssi),
      new(ContainerType.SasTag, default, DeviceLogType.PairedUnit),
      // Dad.
      new(ContainerType.Dad, default, DeviceLogType.Status),
      new(ContainerType.Dad, default, DeviceLogType.DadDisplayMode),
      new(ContainerType.Dad, default, DeviceLogType.DadDrivewaySide),
      new(ContainerType.Dad, default, DeviceLogType.DadEvent),
      new(ContainerType.Dad, default, DeviceLogType.PairedUnit),
      new(ContainerType.Dad, default, DeviceLogType.SignalStrength, SignalStrengthLogType.RadioRssi)
    }.AsReadOnly();
  }
}
