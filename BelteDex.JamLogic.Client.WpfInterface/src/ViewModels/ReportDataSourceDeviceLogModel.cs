/*
 * Configures a ReportDataSourceDeviceLog from the user's choice of device log type. Each LogType
 * change picks a sub-type enum, stored by assembly-qualified name in SubLogType, or a fixed label.
 * It fills SubTypes with the choices and decides whether the lane-id field is shown. A separate
 * subscription sets the column's date link compare mode to Equal when the printed element is the
 * date/time. Data is created with DateTime sorting and previous values included before Initialize
 * wires these subscriptions, because both of them observe and cast that object.
 */
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public class ReportDataSourceDeviceLogModel : ReportDataSourceModel
    {
        private ObservableCollection<string> _subTypes;
        private Visibility _showLaneId;

        public ReportDataSourceDeviceLogModel()
        {
            // SubTypes must exist before Initialize runs, because the default branch clears it in
            // place and the final Any check reads it.
            SubTypes = new ObservableCollection<string>();

            Data = new ReportDataSourceDeviceLog
            {
                SortBy = ReportLogSourceElement.DateTime,
                IncludePreviousValue = true,
            };
            // Initialize is a sealed override here, so this constructor call cannot reach a
            // further derived override; it must follow the Data assignment because both
            // subscriptions cast and observe Data.
            Initialize();
        }

        public override sealed void Initialize()
        {
            // Only a switch to DateTime touches the inherited Column; moving Print away from
            // DateTime leaves the compare mode as it was.
            RxHelpers.SubscribeEx(((ReportDataSourceDeviceLog)Data).WhenAnyValue(t => t.Print), (t) =>
            {
                if(t == ReportLogSourceElement.DateTime)
                {
                    Column.DateLinkModeCompare = ReportDateLinkModeCompare.Equal;
                }
            });

            RxHelpers.SubscribeEx(((ReportDataSourceDeviceLog)Data).WhenAnyValue(t => t.LogType), (t) =>
            {
                // Several log types share one sub-type enum, e.g. PDM and PowerSupply both use
                // PowerTypeLogType; the enum's member names become the SubTypes entries.
                switch (t)
                {
                    case DeviceLogType.Distance:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(DistanceLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(DistanceLogType)));
                        break;
                    case DeviceLogType.Direction:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(DirectionLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(DirectionLogType)));
                        break;
                    case DeviceLogType.Measurement:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(MeasurementLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(MeasurementLogType)));
                        break;
                    case DeviceLogType.Percentage:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(PercentageLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(PercentageLogType)));
                        break;
                    case DeviceLogType.RadarSpeed:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(SpeedLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(SpeedLogType)));
                        break;
                    case DeviceLogType.PDM:
                    case DeviceLogType.PowerSupply:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(PowerTypeLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(PowerTypeLogType)));
                        break;
                    // EventLog has no sub-type enum, so SubLogType is null and the list offers two
                    // fixed field names.
                    case DeviceLogType.EventLog:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = null;
                        SubTypes = new ObservableCollection<string> { "OID", "Value" };
                        break;
                    case DeviceLogType.GenericTemperature:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(TemperatureLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(TemperatureLogType)));
                        break;
                    case DeviceLogType.Illumination:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(IlluminationLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(IlluminationLogType)));
                        break;
                    case DeviceLogType.DownstreamRadar:
                    case DeviceLogType.Radar:
                    case DeviceLogType.EvidentiaryRadar:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(RadarLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(RadarLogType)));
                        break;
                    case DeviceLogType.Supervisor:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(DownstreamRadarLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(DownstreamRadarLogType)));
                        break;
                    case DeviceLogType.SignalStrength:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = typeof(SignalStrengthLogType).AssemblyQualifiedName;
                        SubTypes = new ObservableCollection<string>(Enum.GetNames(typeof(SignalStrengthLogType)));
                        break;
                    // For these types SubLogType holds a plain label instead of a type name, and
                    // the choices are fixed text.
                    case DeviceLogType.CameraPlate:
                    case DeviceLogType.CameraPosition:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = "Position";
                        SubTypes = new ObservableCollection<string>() { "Latitude", "Longitude" };
                        break;
                    case DeviceLogType.Snapshot:
                    case DeviceLogType.Trigger:
                    case DeviceLogType.Violation:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = "VehicleClass";
                        SubTypes = new ObservableCollection<string>() { "Small", "Regular", "Medium", "Large", "Truck", "XLarge", "XXLarge", "Huge" };
                        break;
                    case DeviceLogType.EthernetInterface:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = "Interface";
                        SubTypes = new ObservableCollection<string>() { "In", "Out" };
                        break;
                    // Unlisted types empty the existing collection in place instead of replacing
                    // it, and SubLogType becomes an empty string rather than null.
                    default:
                        ((ReportDataSourceDeviceLog)Data).SubLogType = String.Empty;
                        SubTypes.Clear();
                        break;
                }

                // Flattens every row's sub-type groups into one list keyed by log type; if a type
                // appears in several rows, only its first entry is used below.
                List<KeyValuePair<DeviceLogType, List<DeviceLogTypes.DeviceLogSubTypes>>> allSubTypes =
                        DeviceLogTypes.GetAllLogTypesRows().SelectMany(l => l.SubTypes).ToList();

                DeviceLogTypes.DeviceLogSubTypes deviceLogSubType = null;

                // The Any check is needed because FirstOrDefault on a list of KeyValuePair returns
                // a default pair with a null Value when nothing matches, and calling
                // FirstOrDefault on that null would throw. The inner FirstOrDefault can still give
                // null for an empty group.
                if (allSubTypes.Any(s => s.Key == t) )
                {
                    deviceLogSubType =
                        allSubTypes
                        .FirstOrDefault(s => s.Key == t)
                        .Value
                        .FirstOrDefault();
                }


                // && binds tighter than ||, so the lane id shows for Radar, or for a type whose
                // first sub-type is a counter. Otherwise it is hidden, and LaneId is cleared so no
                // hidden value stays in the data source.
                if (t == DeviceLogType.Radar ||
                    deviceLogSubType != null && deviceLogSubType.IsCounter)
                {
                    ShowLaneId = Visibility.Visible;
                }
                else
                {
                    ShowLaneId = Visibility.Collapsed;
                    ((ReportDataSourceDeviceLog)Data).LaneId = null;
                }

                // -1 in SubLogValue means no selection; when the new type has choices it becomes
                // 0, the first entry, while a value already chosen is kept.
                if (SubTypes.Any() && ((ReportDataSourceDeviceLog)Data).SubLogValue == -1)
                    ((ReportDataSourceDeviceLog)Data).SubLogValue = 0;
            });
        }

        /// <summary>
        /// Replaced by a new collection on most log type changes, so views must bind to this
        /// property rather than keep the old instance.
        /// </summary>
        public ObservableCollection<string> SubTypes
        {
            get { return _subTypes; }
            set { this.RaiseAndSetIfChanged(ref _subTypes, value); }
        }

        public Visibility ShowLaneId
        {
            get { return _showLaneId; }
            set { this.RaiseAndSetIfChanged(ref _showLaneId, value); }
        }
    }
}
