/*
 * Builds the catalogue of device log channels into _devicesTypes, which must run before that field
 * is read. The local functions Sub, Log and Event make the per-log-type entries, and Row turns a
 * list of entries into one DeviceLogTypeRow. Entries used by many device kinds are built once and
 * then passed to several rows. Radar, DownstreamRadar and Lane entries are expanded by
 * AddRadarLogTypes rather than taken as given. The rows are collected in a list that is frozen
 * read-only at the end.
 */
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Converters;

namespace BelteDex.JamLogic.Model;

public partial class DeviceLogTypes
{
  /// <summary>
  /// Fills the catalogue of the log channels each device kind records: one row per (container
  /// type, input kind), holding for each log type its sub-kinds with axis label and display
  /// converter. It covers every channel of the defaults table (DeviceLogTypes.DefaultDeviceTypes.cs), so each
  /// default resolves, and no (container type, input kind) pair appears twice.
  /// </summary>
  private static void LoadDevicesTypes()
  {
    // One instance of each converter is shared by every channel that converts the same way.
    IModelValueConverter status = new StatusConverter();
    IModelValueConverter speed = new SpeedConverter();
    IModelValueConverter temperature = new TemperatureConverter();
    IModelValueConverter distance = new DistanceConverter();
    IModelValueConverter distanceEvent = new DistanceEventConverter();
    IModelValueConverter measurement = new MeasurementConverter();
    IModelValueConverter bearing = new BearingToDeviceDirectionConverter();
    IModelValueConverter dateTime = new DateTimeConverter();
    IModelValueConverter binary = new BinaryConverter();
    // The mile-post converter serves both MilePost and MilePostEnd.
    IModelValueConverter milePost = new MilePostLogConverter();

    // The rows are gathered here and wrapped read-only only after the last Row call.
    var rows = new List<DeviceLogTypeRow>();

    // Adds a row; each entry is a log type with its sub-kinds (none given: one sub-kind null).
    void Row(ContainerType type, byte? inputType, params (DeviceLogType LogType, DeviceLogSubTypes[] SubTypes)[] logTypes)
    {
      // Add throws ArgumentException on a duplicate key, so a row must not list the same log type
      // twice.
      var subTypes = new Dictionary<DeviceLogType, List<DeviceLogSubTypes>>();
      foreach (var logType in logTypes)
      {
        switch (logType.LogType)
        {
          // The radar families expand into their own log types (speed, count, occupancy...).
          case DeviceLogType.Radar:
          // For these three, the sub-kinds passed with the entry are ignored, and AddRadarLogTypes
          // fills the dictionary itself.
          case DeviceLogType.DownstreamRadar:
          case DeviceLogType.Lane:
            AddRadarLogTypes(logType.LogType, subTypes);
            break;
          default:
            // ToList gives each row its own list. The DeviceLogSubTypes objects inside it are
            // still the same instances in every row that reuses the entry.
            subTypes.Add(logType.LogType, logType.SubTypes.ToList());
            break;
        }
      }
      // A null inputType gives the row for the container type with no input kind.
      rows.Add(new DeviceLogTypeRow(type, inputType, subTypes));
    }

    // EnumType comes from the runtime type of subType and is null when there is none. For example,
    // Sub(PowerTypeLogType.Battery, "V") yields SubType Battery, EnumType PowerTypeLogType and
    // YAxis "V".
    DeviceLogSubTypes Sub(object subType = null, string yAxis = "", IModelValueConverter converter = null, bool isEvent = false, bool isSum = false) =>
      new() { SubType = subType, EnumType = subType?.GetType(), YAxis = yAxis, Converter = converter, IsEvent = isEvent, IsSum = isSum };

    (DeviceLogType, DeviceLogSubTypes[]) Log(DeviceLogType logType, params DeviceLogSubTypes[] subTypes) =>
      (logType, subTypes.Length == 0 ? new[] { Sub() } : subTypes);

    (DeviceLogType, DeviceLogSubTypes[]) Event(DeviceLogType logType) => (logType, new[] { Sub(isEvent: true) });

    // Status is flagged as an event like the Event entries, but unlike them it carries the status
    // converter.
    var statusLog = Log(DeviceLogType.Status, Sub(yAxis: string.Empty, converter: status, isEvent: true));
    var travelTimeState = Event(DeviceLogType.TravelTimeState);
    var travelTime = Log(DeviceLogType.TravelTime, Sub(yAxis: "sec"));
    // The default sub-kind that Log adds here is dropped, since Row expands Radar through
    // AddRadarLogTypes.
    var radar = Log(DeviceLogType.Radar);
    var route = Event(DeviceLogType.Route);
    // Route length is plotted in km through the distance-event converter.
    var routeLength = Log(DeviceLogType.RouteLength, Sub(yAxis: "km", converter: distanceEvent));
    var position = Event(DeviceLogType.Position);
    var pairedUnit = Event(DeviceLogType.PairedUnit);
    // Afad, Dad and Tld share this radio RSSI entry, while SasTag builds a separate BLE RSSI one.
    var radioRssi = Log(DeviceLogType.SignalStrength, Sub(SignalStrengthLogType.RadioRssi, "dBm"));
    var milePostLog = Log(DeviceLogType.MilePost, Sub(converter: milePost));
    var deviceBearing = Log(DeviceLogType.Direction, Sub(DirectionLogType.Bearing, converter: bearing));
    // One sub-kind per power source (battery, solar, line) in volts. The current entry below has
    // the same shape in amperes.
    var voltage = Log(DeviceLogType.Voltage, Sub(PowerTypeLogType.Battery, "V"), Sub(PowerTypeLogType.Solar, "V"), Sub(PowerTypeLogType.Line, "V"));
    var current = Log(DeviceLogType.Current, Sub(PowerTypeLogType.Battery, "A"), Sub(PowerTypeLogType.Solar, "A"), Sub(PowerTypeLogType.Line, "A"));
    var activationType = Event(DeviceLogType.ActivationType);
    var activationDetail = Event(DeviceLogType.ActivationDetail);
    var fullMessage = Event(DeviceLogType.FullMessage);
    var resetCounter = Log(DeviceLogType.ResetCounter, Sub(yAxis: "count"));
    var lastResetType = Event(DeviceLogType.LastResetType);

    // Input links, by InputType; the rows without a kind keep the travel-time state alone.
    Row(ContainerType.Input, 2, statusLog);
    // Kinds 4, 5 and 7 add travel time to the status log that kind 2 has alone.
    foreach (byte inputType in new byte[] { 4, 5, 7 })
      Row(ContainerType.Input, inputType, statusLog, travelTime);
    Row(ContainerType.Input, null, travelTimeState);

    // Segment inputs repeat the input kinds that have travel time and add kind 16.
    foreach (byte inputType in new byte[] { 4, 5, 7, 16 })
      Row(ContainerType.SegmentInputDevice, inputType, statusLog, travelTime);
    // These kinds also record radar data.
    foreach (byte inputType in new byte[] { 6, 8, 11, 18 })
      Row(ContainerType.SegmentInputDevice, inputType, statusLog, travelTime, radar);
    // Kind 10 is the one that also records route and route length.
    Row(ContainerType.SegmentInputDevice, 10, route, routeLength, statusLog, travelTime, radar);
    Row(ContainerType.SegmentInputDevice, null, travelTimeState);

    // Radars.
    Row(ContainerType.RadarDataLogger, null, statusLog, radar, travelTimeState);
    Row(ContainerType.UsbRadarLogger, null, statusLog, radar, travelTimeState);
    // The DownstreamRadar and Lane entries are also expanded by AddRadarLogTypes. The
    // vehicle-class counts are summed, under the axis label "Total".
    Row(ContainerType.Rtms, null, statusLog, radar, Log(DeviceLogType.DownstreamRadar), Log(DeviceLogType.Lane),
      Log(DeviceLogType.VehicleClass, Sub(RadarLogType.VehicleClass, "Total", isSum: true)),
      travelTimeState, Event(DeviceLogType.TravelTimeStateDownstream));
    // Photo radar records infraction speeds in km/h through the speed converter.
    Row(ContainerType.PhotoRadar, null, statusLog, Event(DeviceLogType.LicensePlate), Event(DeviceLogType.LicensePlateInfraction),
      Log(DeviceLogType.Speed, Sub(SpeedLogType.Infraction, "km/h", speed)));

    // Signs and portable equipment.
    Row(ContainerType.Vms, null, statusLog, activationType, activationDetail, fullMessage, voltage, current, deviceBearing, milePostLog,
      Log(DeviceLogType.Temperature, Sub(TemperatureLogType.Ambient, "°C", temperature), Sub(TemperatureLogType.Cabinet, "°C", temperature),
        Sub(TemperatureLogType.SignHousing, "°C", temperature)));
    Row(ContainerType.SpeedTrailer, null, statusLog, radar, activationDetail, activationType, fullMessage, voltage, current, deviceBearing, milePostLog,
      Log(DeviceLogType.LastLocalActivationDate, Sub(converter: dateTime)));
    Row(ContainerType.Afad, null, statusLog, Event(DeviceLogType.AfadFlaggingType), Event(DeviceLogType.AfadUsageMode), Event(DeviceLogType.AfadEvent),
      pairedUnit, radioRssi, voltage, current, deviceBearing, milePostLog);
    Row(ContainerType.Dad, null, statusLog, Event(DeviceLogType.DadDisplayMode), Event(DeviceLogType.DadDrivewaySide), Event(DeviceLogType.DadEvent),
      pairedUnit, radioRssi, voltage, current, deviceBearing, milePostLog);
    // Unlike Afad and Dad, the Tld row has no bearing entry but does have the travel-time state.
    Row(ContainerType.Tld, null, statusLog, travelTimeState, pairedUnit, radioRssi, Event(DeviceLogType.TldEvent), Event(DeviceLogType.PhasePlan),
      Event(DeviceLogType.UnitsInfos), voltage, current, milePostLog);
    Row(ContainerType.Ptss, null, statusLog, travelTimeState);
    Row(ContainerType.Mfi, null, statusLog, Event(DeviceLogType.ArrowMode), Event(DeviceLogType.TrafficDirection), milePostLog);
    // The light tower has no status log. Its IO channel goes through the binary converter.
    Row(ContainerType.LightTower, null, position, Log(DeviceLogType.Io, Sub(converter: binary)), voltage, current);
    Row(ContainerType.WorkzoneMarker, null, statusLog, Event(DeviceLogType.HeartBeat), milePostLog);
    // Here SignalStrength carries the BLE RSSI sub-kind instead of the radio RSSI one.
    Row(ContainerType.SasTag, null, statusLog, position, Log(DeviceLogType.SignalStrength, Sub(SignalStrengthLogType.BleRssi, "dBm")), pairedUnit);
    Row(ContainerType.BlackVue, null, position, Event(DeviceLogType.Tag));

    // Routes and travel time.
    Row(ContainerType.Route, null, route, routeLength, statusLog, travelTime, travelTimeState, milePostLog, Log(DeviceLogType.MilePostEnd, Sub(converter: milePost)));
    // Work zones record the same channels as routes.
    Row(ContainerType.Workzone, null, route, routeLength, statusLog, travelTime, travelTimeState, milePostLog, Log(DeviceLogType.MilePostEnd, Sub(converter: milePost)));
    Row(ContainerType.BluetoothRoute, null, statusLog, travelTime, travelTimeState);
    Row(ContainerType.BlueMacDevice, null, statusLog, Event(DeviceLogType.Bluetooth), travelTimeState);
    Row(ContainerType.Corridor, null, Event(DeviceLogType.Incident));

    // Sensors and controllers.
    Row(ContainerType.WeatherStation, null, statusLog, travelTimeState,
      Log(DeviceLogType.Speed, Sub(SpeedLogType.WindAvg, "km/h", speed), Sub(SpeedLogType.WindGust, "km/h", speed)),
      Log(DeviceLogType.Direction, Sub(DirectionLogType.WindAvg, converter: bearing), Sub(DirectionLogType.WindGust, converter: bearing)),
      Log(DeviceLogType.Measurement, Sub(MeasurementLogType.WaterLevel, "mm", measurement), Sub(MeasurementLogType.PrecipitationAccumulation, "mm", measurement)),
      Log(DeviceLogType.Temperature, Sub(TemperatureLogType.Air, "°C", temperature), Sub(TemperatureLogType.RoadSurface, "°C", temperature)));
    // Visibility is a distance in km through the distance converter.
    Row(ContainerType.VisibilitySensor, null, statusLog, travelTimeState, Log(DeviceLogType.Distance, Sub(DistanceLogType.Visibility, "km", distance)));
    Row(ContainerType.Regulator, null, statusLog, travelTimeState, resetCounter, lastResetType,
      Log(DeviceLogType.Temperature, Sub(TemperatureLogType.Ambient, "°C", temperature), Sub(TemperatureLogType.Cabinet, "°C", temperature)));
    Row(ContainerType.ResetBox, null, statusLog, resetCounter, travelTimeState, lastResetType);
    // The workflow log has four event sub-kinds, one per message level.
    Row(ContainerType.PythonWorkflow, null, Log(DeviceLogType.Workflow, Sub(WorkflowLogType.Information, isEvent: true), Sub(WorkflowLogType.Debug, isEvent: true),
      Sub(WorkflowLogType.Warning, isEvent: true), Sub(WorkflowLogType.Error, isEvent: true)));

    // AsReadOnly wraps the list, so readers of _devicesTypes cannot add or remove rows through it.
    _devicesTypes = rows.AsReadOnly();
  }
}
