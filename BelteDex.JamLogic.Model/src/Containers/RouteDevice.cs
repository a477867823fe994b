/*
 * Holds a route between communication devices: its travel-time figures, its length, end-point
 * location details, GPS track, route options, related route devices and work-zone activities. Each
 * setter compares the new value with the stored one and raises NotifyPropChanged only when it
 * differs, so assigning an equal value is silent. Fixed ProtoMember numbers define the protobuf
 * wire layout. RelRouteDevicesUnordered and WzActivity are not serialized; they are computed views
 * that write back through RelRouteDevices and WzActivities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.Model.WZDx.Database;

namespace BelteDex.JamLogic.Model.Containers;

/// <summary>
/// The ProtoInclude tags identify each subtype in protobuf data, so changing 2003 or 2030 changes
/// how existing serialized subtypes are read.
/// </summary>
[Serializable]
[ProtoContract]
[ProtoInclude(2003, typeof(BluetoothRouteDevice))]
[ProtoInclude(2030, typeof(WorkzoneDevice))]
public class RouteDevice : CommDevice, IRoute
{
    public RouteDevice()
    {
        // Options is set at construction so that RouteType, which reads Options.RouteType
        // directly, can be read on a new instance.
        Options = new RouteOptions();
    }

    [ProtoIgnore]
    public override ContainerType Type => ContainerType.Route;

    private float? travelTime;
    [ProtoMember(1)]
    public float? TravelTime
    {
        get => travelTime;
        set
        {
            // Nullable.Equals treats two nulls as equal and compares values otherwise, so null to
            // null or 5 to 5 raises no notification.
            if (Nullable.Equals(travelTime, value)) return;
            travelTime = value;
            NotifyPropChanged(ContainerProperty.TravelTime);
        }
    }

    private double? moderateTravelTime;
    [Browsable(false)]
    [ProtoMember(2)]
    public double? ModerateTravelTime
    {
        get => moderateTravelTime;
        set
        {
            if (Nullable.Equals(moderateTravelTime, value)) return;
            moderateTravelTime = value;
            NotifyPropChanged(ContainerProperty.ModerateTravelTime);
        }
    }

    private double? majorTravelTime;
    [Browsable(false)]
    [ProtoMember(3)]
    public double? MajorTravelTime
    {
        get => majorTravelTime;
        set
        {
            if (Nullable.Equals(majorTravelTime, value)) return;
            majorTravelTime = value;
            NotifyPropChanged(ContainerProperty.MajorTravelTime);
        }
    }

    private float? freeFlowTravelTime;
    [Browsable(false)]
    [ProtoMember(4)]
    public float? FreeFlowTravelTime
    {
        get => freeFlowTravelTime;
        set
        {
            if (Nullable.Equals(freeFlowTravelTime, value)) return;
            freeFlowTravelTime = value;
            NotifyPropChanged(ContainerProperty.FreeFlowTravelTime);
        }
    }


    private float? normallyExpectedTravelTime;
    [Browsable(false)]
    [ProtoMember(5)]
    public float? NormallyExpectedTravelTime
    {
        get => normallyExpectedTravelTime;
        set
        {
            if (Nullable.Equals(normallyExpectedTravelTime, value)) return;
            normallyExpectedTravelTime = value;
            NotifyPropChanged(ContainerProperty.NormallyExpectedTravelTime);
        }
    }

    /// <summary>
    /// Length starts at zero kilometers rather than null.
    /// </summary>
    private DistanceUnit length = new() { Kilometers = 0f };
    [ProtoMember(6)]
    public DistanceUnit Length
    {
        get => length;
        set
        {
            // Equals(object, object) uses DistanceUnit's own Equals override if it has one, and
            // reference equality otherwise.
            if (Equals(length, value)) return;
            length = value;
            NotifyPropChanged(ContainerProperty.Length);
        }
    }

    private byte[] gpsData;
    [Browsable(false)]
    [ProtoMember(7)]
    public byte[] GpsData
    {
        get => gpsData;
        set
        {
            // For arrays this is a reference comparison, so a new array with identical bytes still
            // notifies, while editing the current array in place never does.
            if (Equals(gpsData, value)) return;
            gpsData = value;
            NotifyPropChanged(ContainerProperty.GpsData);
        }
    }

    private RouteOptions routeOptions;
    [Browsable(false)]
    [ProtoMember(8)]
    public RouteOptions Options
    {
        get => routeOptions;
        set
        {
            if (Equals(routeOptions, value)) return;
            routeOptions = value;
            // RouteType is derived from Options, so replacing Options raises change notifications
            // for both.
            NotifyPropChanged(ContainerProperty.RouteType);
            NotifyPropChanged(ContainerProperty.Options);
        }
    }

    [ProtoIgnore]
    public RouteTypes RouteType => Options.RouteType;

    public List<GpsPosition> GetGpsDataPoint()
    {
        var val = new List<GpsPosition>();
        // A missing track yields an empty list instead of null; otherwise the helper decodes the
        // stored bytes into positions.
        if (GpsData == null) return val;
        return GpsListPointHelper.ConvertGpsArrayToPositions(GpsData);
    }

    /// <summary>
    /// The input is materialized with ToList before encoding, and the result is assigned through
    /// GpsData so that the setter raises its notification.
    /// </summary>
    public void SetGpsDataPoint(IEnumerable<GpsPosition> mapPoint) => GpsData = GpsListPointHelper.ConvertGpsPositionsToArray(mapPoint.ToList());

    private int averageLength;
    [Browsable(false)]
    [ProtoMember(9)]
    public int AverageLength
    {
        get => averageLength;
        set
        {
            if (averageLength == value) return;
            averageLength = value;
            NotifyPropChanged(ContainerProperty.AverageLength);
        }
    }

    private List<RelRouteDevice> relRouteDevices = new();
    /// <summary>
    /// OverwriteList makes protobuf-net replace the list on deserialization instead of appending to
    /// the one created by the field initializer.
    /// </summary>
    [ProtoMember(10, OverwriteList = true)]
    [Browsable(false)] public List<RelRouteDevice> RelRouteDevices
    {
        get => relRouteDevices;
        set
        {
            if (Equals(relRouteDevices, value)) return;
            relRouteDevices = value;
            NotifyPropChanged(ContainerProperty.RelRouteDevicesUnordered);
            NotifyPropChanged(ContainerProperty.RelRouteDevices);
        }
    }

    [ProtoIgnore]
    [JsonIgnore]
    [Browsable(false)]
    public BindingList<RelRouteDevice> RelRouteDevicesUnordered
    {
        get
        {
            // Every read creates a new BindingList wrapper with its own handler. Edits made
            // through the wrapper reach the current RelRouteDevices list.
            var val = new BindingList<RelRouteDevice>(RelRouteDevices) { RaiseListChangedEvents = true, };
            // After any change, a copy sorted by Position is assigned back, for example Positions
            // 3 and 1 become [1, 3]. That assignment raises both relation notifications.
            val.ListChanged += (sender, e) => RelRouteDevices = val.OrderBy((t) => t.Position).ToList();
            return val;
        }
    }

    private List<WzdxWorkzoneActivity> wzActivities;
    [ProtoMember(11)]
    [Browsable(false)]
    public List<WzdxWorkzoneActivity> WzActivities
    {
        get => wzActivities;
        set
        {
            if (Equals(wzActivities, value))
                return;
            wzActivities = value;
            NotifyPropChanged(ContainerProperty.WzActivity);
            NotifyPropChanged(ContainerProperty.WzActivities);
        }
    }
    [ProtoIgnore]
    [JsonIgnore]
    [Browsable(false)]
    public WzdxWorkzoneActivity WzActivity
    {
        // The activity with the highest Id is returned. Ties keep list order because OrderBy is
        // stable. If the list is null or empty, the default value is returned.
        get => WzActivities?.OrderBy(t => t.Id).LastOrDefault();
        set
        {
            // There are three cases: a null list becomes a new one-item list, an empty list gets
            // the value appended, and otherwise the highest-Id entry is replaced in place. For
            // example, with Ids 2, 5 and 3, the entry with Id 5 is replaced.
            if (Equals(WzActivity, value)) return;
            if (WzActivities == null)
                WzActivities = new(){value};
            else if (WzActivities.Count == 0)
                WzActivities.Add(value);
            else
                WzActivities[WzActivities.IndexOf(WzActivity)] = value;

            // Only the in-place paths skip the WzActivities setter, so this is the one
            // notification they raise.
            NotifyPropChanged(ContainerProperty.WzActivity);
        }
    }

    private string roadEnd;
    [ProtoMember(12)]
    public string RoadEnd
    {
        get => roadEnd;
        set
        {
            // Ordinal comparison is case-sensitive, so changing only the letter case still
            // notifies.
            if (string.Equals(roadEnd, value, System.StringComparison.Ordinal)) return;
            roadEnd = value;
            NotifyPropChanged(ContainerProperty.RoadEnd);
        }
    }

    private double? milePostEnd;
    [ProtoMember(13)]
    public double? MilePostEnd
    {
        get => milePostEnd;
        set
        {
            if (Nullable.Equals(milePostEnd, value)) return;
            milePostEnd = value;
            NotifyPropChanged(ContainerProperty.MilePostEnd);
        }
    }

    private string crossStreetEnd;
    [ProtoMember(14)]
    public string CrossStreetEnd
    {
        get => crossStreetEnd;
        set
        {
            if (string.Equals(crossStreetEnd, value, System.StringComparison.Ordinal)) return;
            crossStreetEnd = value;
            NotifyPropChanged(ContainerProperty.CrossStreetEnd);
        }
    }

    private DeviceDirection directionEnd;
    [ProtoMember(15)]
    public DeviceDirection DirectionEnd
    {
        get => directionEnd;
        set
        {
            if (directionEnd == value) return;
            directionEnd = value;
            NotifyPropChanged(ContainerProperty.DirectionEnd);
        }
    }

    private long travelTimeOffset;
    [ProtoMember(16)]
    [Browsable(false)]
    public long TravelTimeOffset
    {
        get => travelTimeOffset;
        set
        {
            if (travelTimeOffset == value) return;
            travelTimeOffset = value;
            NotifyPropChanged(ContainerProperty.TravelTimeOffset);
        }
    }

    public override List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
    {
        // The base relations come first. For a RouteDevice argument, a pair of this instance's
        // WzActivities and the other route's WzActivities is appended; for any other entity the
        // base list is returned unchanged.
        var val = base.GetManyRelations(newVal);
        if (newVal is not RouteDevice route) return val;
        val.Add(new(WzActivities, route.WzActivities));
        return val;
    }
}
