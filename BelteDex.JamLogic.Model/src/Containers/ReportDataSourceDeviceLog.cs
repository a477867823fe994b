/*
 * Describes a report data source that reads device log entries: which log type, sub-type and lane,
 * whether the previous value is included, which log element is printed and sorted by, and a list
 * of filters keyed by log element. The constructor fixes Type to DeviceLog. Each setter returns
 * early on an unchanged value, so RaisePropertyChanged fires only on a real change.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers;

[Serializable]
[ProtoContract]
public class ReportDataSourceDeviceLog : ReportDataSource
{
    public ReportDataSourceDeviceLog()
    {
        Type = ReportDataSourceType.DeviceLog;
    }

    private DeviceLogType _logType;
    /// <summary>
    /// JSON carries this enum by member name rather than number, so renaming a DeviceLogType member
    /// changes the JSON text, while protobuf tag 1 carries the numeric value.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [ProtoMember(1)]
    public DeviceLogType LogType
    {
        get => _logType;
        set
        {
            if (_logType == value)
                return;

            _logType = value;
            this.RaisePropertyChanged();
        }
    }

    private string? _subLogType;
    [ProtoMember(2)]
    public string? SubLogType
    {
        get => _subLogType;
        set
        {
            if (_subLogType == value)
                return;

            _subLogType = value;
            this.RaisePropertyChanged();
        }
    }

    private int _subLogValue;
    [ProtoMember(3)]
    public int SubLogValue
    {
        get => _subLogValue;
        set
        {
            if (_subLogValue == value)
                return;

            _subLogValue = value;
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Nullable, so null is kept distinct from lane 0; the == guard treats two nulls as equal and
    /// null against a number as different.
    /// </summary>
    private int? _laneId;
    [ProtoMember(4)]
    public int? LaneId
    {
        get => _laneId;
        set
        {
            if (_laneId == value)
                return;

            _laneId = value;
            this.RaisePropertyChanged();
        }
    }

    private bool _includePreviousValue = false;
    [ProtoMember(5)]
    public bool IncludePreviousValue
    {
        get => _includePreviousValue;
        set
        {
            if (_includePreviousValue == value)
                return;

            _includePreviousValue = value;
            this.RaisePropertyChanged();
        }
    }

    private ReportLogSourceElement _print;
    [ProtoMember(6)]
    public ReportLogSourceElement Print
    {
        get => _print;
        set
        {
            if (_print == value)
                return;

            _print = value;
            this.RaisePropertyChanged();
        }
    }

    private ReportLogSourceElement _sortBy;
    [ProtoMember(7)]
    public ReportLogSourceElement SortBy
    {
        get => _sortBy;
        set
        {
            if (_sortBy == value)
                return;

            _sortBy = value;
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// OverwriteList makes protobuf-net replace this list on deserialization instead of appending
    /// to the one created here. The setter compares by reference, so editing the list in place
    /// raises no change.
    /// </summary>
    private List<Pair<ReportLogSourceElement, ReportFilter>> _filters = new List<Pair<ReportLogSourceElement, ReportFilter>>();
    [ProtoMember(8, OverwriteList = true)]
    public List<Pair<ReportLogSourceElement, ReportFilter>> Filters
    {
        get => _filters;
        set
        {
            if (_filters == value)
                return;
            _filters = value;
            this.RaisePropertyChanged();
        }
    }
}
