/*
 * Checks WzdxUtility. WZDx 3.1, 4.0 and 4.1 feeds are read from JSON with Newtonsoft.Json and
 * converted to the latest model. A converted road event is turned into a stored work zone
 * activity. A 3.1 data source makes a protobuf round trip. Single device values are mapped to and
 * from WZDx values.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.WZDx;
using BelteDex.JamLogic.Model.WZDx.Enum;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelteDex.Tests.Model
{
    public class WzdxTests
    {
        /// <summary>
        /// Start and end date members, spliced as raw JSON into each feed's properties.
        /// </summary>
        private const string Dates = "\"start_date\": \"2024-05-01T08:00:00Z\", \"end_date\": \"2024-05-02T08:00:00Z\"";

        [Fact]
        public void Version31FeedIsConvertedToLatestAndStoredAsActivity()
        {
            // The feed info holds the data source with its location method, and the feature refers
            // to it by data_source_id. The second feature has an id but no properties.
            var json = "{ \"road_event_feed_info\": { \"publisher\": \"DOT\", \"update_frequency\": 60, \"data_sources\": [ { \"data_source_id\": \"ds1\", \"location_method\": \"sign-method\" } ] }," +
                " \"features\": [ { \"id\": \"17\", \"properties\": { \"event_type\": \"work-zone\", \"data_source_id\": \"ds1\", \"road_names\": [\"I-90\"], \"direction\": \"unknown\", " + Dates + "," +
                " \"beginning_accuracy\": \"verified\", \"ending_accuracy\": \"estimated\", \"start_date_accuracy\": \"verified\", \"end_date_accuracy\": \"estimated\", \"vehicle_impact\": \"some-lanes-closed\"," +
                " \"workers_present\": true, \"reduced_speed_limit\": 50, \"restrictions\": [\"no-trucks\"], \"types_of_work\": [ { \"type_name\": \"maintenance\" } ]," +
                " \"lanes\": [ { \"order\": 1, \"type\": \"right-exit-ramp\", \"status\": \"closed\", \"restrictions\": [ { \"restriction_type\": \"reduced-width\", \"restriction_value\": 3.5, \"restriction_units\": \"feet\" } ] } ] } }," +
                " { \"id\": \"empty\" } ] }";

            var latest = WzdxUtility.Convert31ToLatest(JsonConvert.DeserializeObject<BelteDex.JamLogic.Model.WZDx.v31.WzdxRootObject>(json));

            Assert.Equal("DOT", latest.FeedInfo.Publisher);
            var feature = Assert.Single(latest.RoadEventFeature); // the feature without properties is dropped
            var ev = feature.RoadEvent;
            Assert.Equal(DirectionV42.Unknown, ev.CoreDetails.Direction);
            // The feature has no location method of its own, so this value comes through its data
            // source.
            Assert.Equal(LocationMethod.SignMethod, ev.LocationMethod);
            // verified becomes true and estimated becomes false, for both positions and dates.
            Assert.True(ev.IsStartPositionVerified && ev.IsStartDateVerified);
            Assert.False(ev.IsEndPositionVerified || ev.IsEndDateVerified);
            // The 3.1 right-exit-ramp becomes the 4.1 ExitRamp, which has no side. The no-trucks
            // string becomes a restriction object.
            Assert.Equal(LaneTypeV41.ExitRamp, ev.Lanes[0].Type);
            Assert.Equal(RestrictionTypeV41.ReducedWidth, ev.Lanes[0].Restrictions[0].RestrictionType);
            Assert.Equal(RestrictionTypeV41.NoTrucks, Assert.Single(ev.Restrictions).RestrictionType);
            Assert.True(ev.WorkerPresence.AreWorkersPresent);
            // The 4.2 feed writes the converted values back out in WZDx text.
            var written = JObject.Parse(JsonConvert.SerializeObject(latest));
            Assert.Equal("exit-ramp", (string)written.SelectToken("features[0].properties.lanes[0].type"));

            // 42 becomes WorkzoneId, and the feature id becomes SubIdentifier. A Guid string as
            // the id gives a null SubIdentifier instead, as the last line shows.
            var activity = WzdxUtility.WorkzoneActivityFromRoadEvent(ev, 42, feature.Id);
            Assert.Equal(42, activity.WorkzoneId);
            Assert.Equal("17", activity.SubIdentifier);
            Assert.Equal(SpatialVerification.Verified, activity.BeginningAccuracy);
            Assert.Equal(SpatialVerification.NonVerified, activity.EndDateAccuracy);
            // A reduced speed limit of 50 reads as 50 km/h.
            Assert.Equal(50f, activity.ReducedSpeedLimit.Kmh);
            Assert.True(activity.WorkersPresent);
            var lane = Assert.Single(activity.LaneList);
            Assert.Equal(LaneTypeV20.LeftExitRamp, lane.LaneType); // the stored kind is the left-hand variant
            Assert.Equal(3.5, Assert.Single(lane.LaneRestrictionList).Value);
            Assert.Equal(WorkTypeName.Maintenance, Assert.Single(activity.TypeOfWorkList).TypeName);
            Assert.Empty(activity.RelatedRoadEvent);
            Assert.Null(WzdxUtility.WorkzoneActivityFromRoadEvent(ev, 42, Guid.NewGuid().ToString()).SubIdentifier);
        }

        [Fact]
        public void Version31DataSourceRoundTripsThroughItsBinaryContract()
        {
            var source = new BelteDex.JamLogic.Model.WZDx.v31.RoadEventDataSource(null) { DataSourceId = "ds1", LocationMethod = LocationMethod.SignMethod, UpdateFrequency = 60 };
            var back = ProtoBuf.Serializer.DeepClone(source);
            Assert.Equal(("ds1", LocationMethod.SignMethod, (int?)60), (back.DataSourceId, back.LocationMethod, back.UpdateFrequency));
        }

        [Fact]
        public void Version40And41FeedsAreConvertedToLatest()
        {
            // The 4.0 feed nests the direction in core_details, names the speed limit
            // reduced_speed_limit_kph, and gives each restriction as an object with a type.
            var v40 = "{ \"road_event_feed_info\": { \"publisher\": \"P40\" }, \"features\": [ { \"id\": \"a\", \"properties\": { \"core_details\": { \"event_type\": \"work-zone\", \"direction\": \"undefined\" }, " + Dates + "," +
                " \"beginning_accuracy\": \"verified\", \"location_method\": \"junction-method\", \"reduced_speed_limit_kph\": 60," +
                " \"lanes\": [ { \"order\": 2, \"type\": \"exit-lane\", \"status\": \"open\" } ], \"restrictions\": [ { \"type\": \"hov-2\" } ] } } ] }";
            var from40 = WzdxUtility.Convert40ToLatest(JsonConvert.DeserializeObject<BelteDex.JamLogic.Model.WZDx.v40.WzdxRootObject>(v40));
            var ev40 = Assert.Single(from40.RoadEventFeature).RoadEvent;
            Assert.Equal("P40", from40.FeedInfo.Publisher);
            Assert.Equal(DirectionV42.Undefined, ev40.CoreDetails.Direction);
            Assert.True(ev40.IsStartPositionVerified);
            Assert.Equal(LocationMethod.JunctionMethod, ev40.LocationMethod);
            Assert.Equal(LaneTypeV41.ExitLane, ev40.Lanes[0].Type);
            Assert.Equal(RestrictionTypeV41.Hov2, ev40.Restrictions[0].RestrictionType);

            // The 4.1 feed uses feed_info, a boolean is_end_date_verified, and nested worker
            // presence and related events.
            var v41 = "{ \"feed_info\": { \"publisher\": \"P41\" }, \"features\": [ { \"id\": \"b\", \"properties\": { \"core_details\": { \"event_type\": \"work-zone\", \"direction\": \"westbound\"," +
                " \"related_road_events\": [ { \"type\": \"related-detour\", \"id\": \"d1\" } ] }, " + Dates + ", \"is_end_date_verified\": true," +
                " \"worker_presence\": { \"are_workers_present\": false, \"method\": \"cones-present\" } } } ] }";
            var from41 = WzdxUtility.Convert41ToLatest(JsonConvert.DeserializeObject<BelteDex.JamLogic.Model.WZDx.v41.WzdxRootObject>(v41));
            var ev41 = Assert.Single(from41.RoadEventFeature).RoadEvent;
            Assert.Equal("P41", from41.FeedInfo.Publisher);
            Assert.Equal(DirectionV42.Westbound, ev41.CoreDetails.Direction);
            Assert.True(ev41.IsEndDateVerified);
            Assert.Equal(WorkerPresenceMethod.ConesPresent, ev41.WorkerPresence.Method);
            var related = Assert.Single(WzdxUtility.WorkzoneActivityFromRoadEvent(ev41, 1, "b").RelatedRoadEvent);
            Assert.Equal(("d1", RelatedRoadEventType.RelatedDetour), (related.RelatedId, related.Type));
        }

        [Fact]
        public void DeviceValuesConvertToWzdxValues()
        {
            // The result depends on the combination of flags. Pixel with Other gives Warning,
            // Pixel with Lamp gives Error, and DeviceOff with Lamp gives Unknown.
            Assert.Equal(FieldDeviceStatus.Ok, WzdxUtility.DeviceStatusToWzdxStatus(DeviceState.Ok));
            Assert.Equal(FieldDeviceStatus.Warning, WzdxUtility.DeviceStatusToWzdxStatus(DeviceState.Pixel | DeviceState.Other));
            Assert.Equal(FieldDeviceStatus.Error, WzdxUtility.DeviceStatusToWzdxStatus(DeviceState.Pixel | DeviceState.Lamp));
            Assert.Equal(FieldDeviceStatus.Unknown, WzdxUtility.DeviceStatusToWzdxStatus(DeviceState.DeviceOff | DeviceState.Lamp));

            // The same mode reads as Blank when the device is off. An out-of-range mode gives
            // Unknown.
            Assert.Equal(ArrowBoardPattern.LeftChevronSequential, WzdxUtility.ArrowPatternConvert(ArrowModes.LeftChevron, DeviceState.Ok));
            Assert.Equal(ArrowBoardPattern.Blank, WzdxUtility.ArrowPatternConvert(ArrowModes.LeftChevron, DeviceState.DeviceOff));
            Assert.Equal(ArrowBoardPattern.Unknown, WzdxUtility.ArrowPatternConvert((ArrowModes)99, DeviceState.Ok));

            // Unset falls to Northbound in 4.0, while 4.2 maps it to Unknown.
            Assert.Equal(DirectionV40.Northbound, WzdxUtility.ConvertRoadDirectionV40(DeviceDirection.Unset));
            Assert.Equal(DirectionV42.Unknown, WzdxUtility.ConvertRoadDirectionV42(DeviceDirection.Unset));
            Assert.Equal(DeviceDirection.SB, WzdxUtility.ConvertDeviceDirectionFromV42(WzdxUtility.ConvertRoadDirectionV42(DeviceDirection.SB)));
            Assert.Equal(DeviceDirection.Unset, WzdxUtility.ConvertDeviceDirectionFromV41(DirectionV41.Undefined));
            // LeftMergingLane survives the trip to 4.1 and back. Plain Lane becomes General.
            Assert.Equal(LaneTypeV20.LeftMergingLane, WzdxUtility.LaneTypeNewToOld(WzdxUtility.LaneTypeV20ToV41(LaneTypeV20.LeftMergingLane)));
            Assert.Equal(LaneTypeV41.General, WzdxUtility.LaneTypeV20ToV41(LaneTypeV20.Lane));
            // A 3.1 restriction outside the enum gives null instead of throwing.
            Assert.Null(WzdxUtility.RestrictionV31toV41((RestrictionTypeV31)99));
        }
    }
}
