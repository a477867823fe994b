/*
 * Converts between the program's own device, lane and arrow values and several versions of the
 * WZDx feed enums, migrates whole v31, v40 and v41 feed objects into the v42 shape, and maps a v42
 * road event into a WzdxWorkzoneActivity record. Small switch-based converters handle directions,
 * lane types, restrictions, device status and arrow patterns, and the feed-level converters call
 * them while rebuilding feed info, lanes, restrictions, types of work and worker presence. Each
 * feed converter skips features whose RoadEvent is null, sets Geometry to null and WorkZoneType to
 * Static, and fills fields that have no source with null. The class keeps no state, so its methods
 * can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.Utilities;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Utilities;
using BelteDex.JamLogic.Model.WZDx.Database;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx
{
    /// <summary>
    /// static class containing some common methods and value convertors for WZDx setup
    /// </summary>
    public static class WzdxUtility
    {
        /// <summary>
        /// use this method to convert from JL Road direction to WZDx road direction
        /// </summary>
        /// <param name="deviceDirection"></param>
        /// <returns></returns>
        public static WZDx.Enum.DirectionV40 ConvertRoadDirectionV40(DeviceDirection deviceDirection) =>
            deviceDirection switch
            {
                DeviceDirection.NB => WZDx.Enum.DirectionV40.Northbound,
                DeviceDirection.EB => WZDx.Enum.DirectionV40.Eastbound,
                DeviceDirection.SB => WZDx.Enum.DirectionV40.Southbound,
                DeviceDirection.WB => WZDx.Enum.DirectionV40.Westbound,
                _ => WZDx.Enum.DirectionV40.Northbound
            };

        /// <summary>
        /// Maps the four cardinal device directions onto the v4.1 enum. Unlike the v4.0 converter
        /// above, which falls back to Northbound, any other value goes to Unknown, so
        /// DeviceDirection.Unset becomes DirectionV41.Unknown rather than an invented heading.
        /// </summary>
        public static WZDx.Enum.DirectionV41 ConvertRoadDirectionV41(DeviceDirection deviceDirection) =>
         deviceDirection switch
         {
             DeviceDirection.NB => WZDx.Enum.DirectionV41.Northbound,
             DeviceDirection.EB => WZDx.Enum.DirectionV41.Eastbound,
             DeviceDirection.SB => WZDx.Enum.DirectionV41.Southbound,
             DeviceDirection.WB => WZDx.Enum.DirectionV41.Westbound,
             _ => WZDx.Enum.DirectionV41.Unknown
         };

        /// <summary>
        /// Same mapping as the v4.1 converter, but into the v4.2 enum. NB gives Northbound, and any
        /// value outside NB, EB, SB and WB gives Unknown.
        /// </summary>
        public static WZDx.Enum.DirectionV42 ConvertRoadDirectionV42(DeviceDirection deviceDirection) =>
          deviceDirection switch
          {
              DeviceDirection.NB => WZDx.Enum.DirectionV42.Northbound,
              DeviceDirection.EB => WZDx.Enum.DirectionV42.Eastbound,
              DeviceDirection.SB => WZDx.Enum.DirectionV42.Southbound,
              DeviceDirection.WB => WZDx.Enum.DirectionV42.Westbound,
              _ => WZDx.Enum.DirectionV42.Unknown
          };

        /// <summary>
        /// Reverse of ConvertRoadDirectionV41. Only the four cardinal headings round-trip: NB
        /// becomes Northbound and then NB again, while Unknown, Undefined or any other member
        /// collapses to DeviceDirection.Unset.
        /// </summary>
        public static DeviceDirection ConvertDeviceDirectionFromV41(DirectionV41 direction) =>
           direction switch
           {
               DirectionV41.Northbound => DeviceDirection.NB,
               DirectionV41.Eastbound => DeviceDirection.EB,
               DirectionV41.Southbound => DeviceDirection.SB,
               DirectionV41.Westbound => DeviceDirection.WB,
               _ => DeviceDirection.Unset
           };

        /// <summary>
        /// Reverse of ConvertRoadDirectionV42, with the same rule: the four cardinal headings map
        /// back one to one, and every other v4.2 value becomes DeviceDirection.Unset.
        /// </summary>
        public static DeviceDirection ConvertDeviceDirectionFromV42(DirectionV42 direction) =>
           direction switch
           {
               DirectionV42.Northbound => DeviceDirection.NB,
               DirectionV42.Eastbound => DeviceDirection.EB,
               DirectionV42.Southbound => DeviceDirection.SB,
               DirectionV42.Westbound => DeviceDirection.WB,
               _ => DeviceDirection.Unset
           };

        /// <summary>
        /// This method converts WZDx Road Direction V1 to WZDx Road Direction V2
        /// </summary>
        /// <param name="direction">WZDx v1 Direction</param>
        /// <returns>WZDx v2 Direction</returns>
        public static WZDx.Enum.DirectionV42 ConvertRoadDirectV40to42(WZDx.Enum.DirectionV40 direction)
        {
            // The v4.0 non-conforming members are matched by name and turned into the v4.2
            // Undefined and Unknown values. They are handled before the numeric cast below, so
            // they never go through the cast.
            if (direction == WZDx.Enum.DirectionV40.UndefinedNonConform) return WZDx.Enum.DirectionV42.Undefined;
            if (direction == WZDx.Enum.DirectionV40.UnknownNonConform) return WZDx.Enum.DirectionV42.Unknown;
            // Every other member is cast by its underlying integer. This depends on the remaining
            // DirectionV40 members sharing numbers with their DirectionV42 counterparts. A number
            // with no named DirectionV42 member is passed through as an unnamed enum value rather
            // than raising an error.
            return (WZDx.Enum.DirectionV42)direction;
        }

        /// <summary>
        /// Upgrades a v4.1 direction to v4.2 in the same two-step way as the v4.0 converter: the
        /// special values are matched by name, and the rest are cast by number.
        /// </summary>
        public static WZDx.Enum.DirectionV42 ConvertRoadDirectV41to42(WZDx.Enum.DirectionV41 direction)
        {
            // Undefined and Unknown are matched by name so that they reach their v4.2 namesakes
            // whatever their numeric positions are.
            if (direction == WZDx.Enum.DirectionV41.Undefined) return WZDx.Enum.DirectionV42.Undefined;
            if (direction == WZDx.Enum.DirectionV41.Unknown) return WZDx.Enum.DirectionV42.Unknown;
            // The cardinal headings are cast by underlying integer, so they stay correct only
            // while both enums number them the same way.
            return (WZDx.Enum.DirectionV42)direction;
        }
        /// <summary>
        /// a converter to migrate from Version1 to Version2 for Lane Types
        /// </summary>
        /// <param name="laneType"></param>
        /// <returns></returns>
        public static WZDx.Enum.LaneTypeV41 LaneTypeV20ToV41(WZDx.Enum.LaneTypeV20 laneType)
        {
            // This mapping is many-to-one. Left and right variants collapse into one v4.1 type,
            // and turning lanes become ExitLane. Any v2.0 value not listed here, including the
            // plain Lane value, becomes General. For example, RightExitRamp gives ExitRamp, and
            // LaneTypeNewToOld then turns that into LeftExitRamp, so side information does not
            // survive a round trip.
            return laneType switch
            {
                LaneTypeV20.RightTurningLane => LaneTypeV41.ExitLane,
                LaneTypeV20.LeftTurningLane => LaneTypeV41.ExitLane,
                LaneTypeV20.RightExitLane => LaneTypeV41.ExitLane,
                LaneTypeV20.LeftExitLane => LaneTypeV41.ExitLane,
                LaneTypeV20.RightExitRamp => LaneTypeV41.ExitRamp,
                LaneTypeV20.LeftExitRamp => LaneTypeV41.ExitRamp,
                LaneTypeV20.RightEntranceRamp => LaneTypeV41.EntranceRamp,
                LaneTypeV20.LeftEntranceRamp => LaneTypeV41.EntranceRamp,
                LaneTypeV20.LeftMergingLane => LaneTypeV41.EntranceLane,
                LaneTypeV20.Sidewalk => LaneTypeV41.Sidewalk,
                LaneTypeV20.BikeLane => LaneTypeV41.BikeLane,
                LaneTypeV20.Shoulder => LaneTypeV41.Shoulder,
                LaneTypeV20.CenterLeftTurnLane => LaneTypeV41.CenterLeftTurnLane,
                LaneTypeV20.Parking => LaneTypeV41.Parking,
                LaneTypeV20.Median => LaneTypeV41.Median,
                _ => LaneTypeV41.General
            };
        }
        /// <summary>
        /// a converter to migrate from Version2 to Version1 for Lane Types
        /// </summary>
        /// <param name="laneType"></param>
        /// <returns></returns>
        public static WZDx.Enum.LaneTypeV20 LaneTypeNewToOld(WZDx.Enum.LaneTypeV41 laneType)
        {
            // Where the old enum has left and right variants, the left one is always chosen, so
            // ExitLane gives LeftExitLane and EntranceLane gives LeftMergingLane. General and any
            // unlisted v4.1 value become the generic Lane. WorkzoneActivityFromRoadEvent uses this
            // for every stored lane.
            return laneType switch
            {
                LaneTypeV41.ExitLane => LaneTypeV20.LeftExitLane,
                LaneTypeV41.ExitRamp => LaneTypeV20.LeftExitRamp,
                LaneTypeV41.EntranceLane => LaneTypeV20.LeftMergingLane,
                LaneTypeV41.EntranceRamp => LaneTypeV20.LeftEntranceRamp,
                LaneTypeV41.Sidewalk => LaneTypeV20.Sidewalk,
                LaneTypeV41.BikeLane => LaneTypeV20.BikeLane,
                LaneTypeV41.Shoulder => LaneTypeV20.Shoulder,
                LaneTypeV41.CenterLeftTurnLane => LaneTypeV20.CenterLeftTurnLane,
                LaneTypeV41.Parking => LaneTypeV20.Parking,
                LaneTypeV41.Median => LaneTypeV20.Median,
                _ => LaneTypeV20.Lane
            };
        }

        /// <summary>
        /// This method returns the DeviceStatus conversion.  The feed uses a simpler enum, not all devices use same values
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static WZDx.Enum.FieldDeviceStatus DeviceStatusToWzdxStatus(DeviceState status)
        {
            // Severity comes from the highest-graded individual flag, so a single serious flag
            // outweighs any number of healthy ones.
            int errorState;
            // The DeviceOff bit is tested first and wins over every other flag. A switched-off
            // device reports Unknown even if error flags are also set.
            if ((status & DeviceState.DeviceOff) == DeviceState.DeviceOff) return FieldDeviceStatus.Unknown;
            // GetFlags splits the combined state into single flags, DeviceStateUtility grades each
            // one, and Max keeps the worst. Enumerable.Max throws on an empty int sequence, so
            // this line needs GetFlags to yield at least one flag.
            errorState = status.GetFlags().Select(t => DeviceStateUtility.GetStateSeverity((DeviceState)t)).Max();
            // Severity 2 gives Warning and 3 gives Error. Every other number, including 0, 1 or
            // anything above 3, gives Ok. For example, flags graded 1 and 3 give a maximum of 3,
            // which yields Error.
            return errorState switch
            {
                2 => FieldDeviceStatus.Warning,
                3 => FieldDeviceStatus.Error,
                _ => FieldDeviceStatus.Ok,
            };
        }
        /// <summary>
        /// Translates the device's current arrow mode into the feed's arrow board pattern, taking
        /// the device state into account.
        /// </summary>
        public static WZDx.Enum.ArrowBoardPattern ArrowPatternConvert(ArrowModes mode, DeviceState status)
        {
            // A device with the DeviceOff bit set is reported as Blank whatever mode it was last
            // set to. This keeps a switched-off board from being published as showing a pattern.
            if ((status & DeviceState.DeviceOff) == DeviceState.DeviceOff) return ArrowBoardPattern.Blank;
            // Plain arrow and line modes map to the flashing patterns, and the sequential arrows
            // and the chevrons map to the sequential patterns. Beacon becomes FourCornersFlashing
            // and Diamond becomes DiamondsAlternating. Any mode not listed gives Unknown.
            return mode switch
            {
                ArrowModes.Blank => ArrowBoardPattern.Blank,
                ArrowModes.Line => ArrowBoardPattern.LineFlashing,
                ArrowModes.LeftArrow => ArrowBoardPattern.LeftArrowFlashing,
                ArrowModes.RightArrow => ArrowBoardPattern.RightArrowFlashing,
                ArrowModes.BidirectionalArrow => ArrowBoardPattern.BidirectionalArrowFlashing,
                ArrowModes.Beacon => ArrowBoardPattern.FourCornersFlashing,
                ArrowModes.LeftSeqArrow => ArrowBoardPattern.LeftArrowSequential,
                ArrowModes.RightSeqArrow => ArrowBoardPattern.RightArrowSequential,
                ArrowModes.LeftChevron => ArrowBoardPattern.LeftChevronSequential,
                ArrowModes.RightChevron => ArrowBoardPattern.RightChevronSequential,
                ArrowModes.Diamond => ArrowBoardPattern.DiamondsAlternating,
                _ => ArrowBoardPattern.Unknown
            };
        }

        /// <summary>
        /// Note not all V3.0 values map to V4.1, because a required value was removed.  Values 1-9 can be converted. The rest are the same.
        /// </summary>
        /// <param name="restriction"></param>
        /// <returns></returns>
        public static RestrictionTypeV41? RestrictionV31toV41(RestrictionTypeV31 restriction)
        {
            // Returns null for any v3.1 restriction without a named v4.1 counterpart.
            // Convert31ToLatest relies on this: it first filters on HasValue and then calls this
            // method again to read Value. As a result, a null result drops the restriction instead
            // of throwing.
            return restriction switch
            {
                RestrictionTypeV31.NoTrucks => RestrictionTypeV41.NoTrucks,
                RestrictionTypeV31.TravelPeakHoursOnly => RestrictionTypeV41.TravelPeakHoursOnly,
                RestrictionTypeV31.Hov3 => RestrictionTypeV41.Hov3,
                RestrictionTypeV31.Hov2 => RestrictionTypeV41.Hov2,
                RestrictionTypeV31.NoParking => RestrictionTypeV41.NoParking,
                RestrictionTypeV31.TowingProhibited => RestrictionTypeV41.TowingProhibited,
                RestrictionTypeV31.PermittedOversizeLoadsProhibited => RestrictionTypeV41.PermittedOversizeLoadsProhibited,
                RestrictionTypeV31.ReducedWeight => RestrictionTypeV41.ReducedWeight,
                RestrictionTypeV31.ReducedWidth => RestrictionTypeV41.ReducedWidth,
                RestrictionTypeV31.ReducedHeight => RestrictionTypeV41.ReducedHeight,
                RestrictionTypeV31.ReducedLength => RestrictionTypeV41.ReducedLength,
                RestrictionTypeV31.AxleLoadLimit => RestrictionTypeV41.AxleLoadLimit,
                RestrictionTypeV31.GrossWeightLimit => RestrictionTypeV41.GrossWeightLimit,
                RestrictionTypeV31.LocalAccessOnly => RestrictionTypeV41.LocalAccessOnly,
                _ => null
            };
        }

        /// <summary>
        /// A class to convert the older WZDxv31 object to the lastest 42 spec for use.
        /// the new RoadEventFeature disconnects some values from previous locations, and
        /// removes a few such as lane count and type of device, or numerous required
        /// values. 
        /// </summary>
        /// <param name="wzdxOld"></param>
        /// <returns></returns>
        public static WZDx.v42.WzdxRootObject Convert31ToLatest(v31.WzdxRootObject wzdxOld)
        {
            //create a version 42 object from old ver31
            return new WZDx.v42.WzdxRootObject
            {
                FeedInfo = new WZDx.v42.FeedInfo
                {
                    Publisher = wzdxOld.RoadEventFeedInfo.Publisher,
                    License = wzdxOld.RoadEventFeedInfo.License,
                    DataSources = wzdxOld.RoadEventFeedInfo.DataSources != null ?
                        (wzdxOld.RoadEventFeedInfo.DataSources
                        .Select(t => new WZDx.v42.FeedDataSource
                        {
                            DataSourceId = t.DataSourceId,
                            OrganizationName = t.OrganizationName,
                            UpdateDate = t.UpdateDate,
                            UpdateFrequency = t.UpdateFrequency,
                            ContactName = t.ContactName,
                            ContactEmail = t.ContactEmail
                        })).ToList() : new List<WZDx.v42.FeedDataSource>(),
                    UpdateFrequency = wzdxOld.RoadEventFeedInfo.UpdateFrequency,
                    ContactName = wzdxOld.RoadEventFeedInfo.ContactName,
                    ContactEmail = wzdxOld.RoadEventFeedInfo.ContactEmail
                },
                //convert and filter out featurs with no event data
                RoadEventFeature = (wzdxOld.RoadEventFeature.Where(t => t.RoadEvent != null))
                    .Select(t => new WZDx.v42.RoadEventFeature
                    {
                        Id = t.Id,
                        RoadEvent = new WZDx.v42.WorkZoneRoadEvent
                        {
                            CoreDetails = new WZDx.v42.RoadEventCoreDetails
                            {
                                EventType = t.RoadEvent.EventType,
                                DataSourceId = t.RoadEvent.DataSourceId,
                                RoadNames = t.RoadEvent.RoadNames != null ?
                                    (t.RoadEvent.RoadNames).ToList() : null,
                                Direction = ConvertRoadDirectV40to42(t.RoadEvent.Direction),
                                RelatedRoadEvents = null,
                                Name = null,
                                Description = t.RoadEvent.Description,
                                CreationDateTime = t.RoadEvent.CreationDateTime,
                                UpdateDateTime = t.RoadEvent.UpdateDateTime,
                            },
                            StartDate = t.RoadEvent.StartDate,
                            EndDate = t.RoadEvent.EndDate,
                            IsStartDateVerified = t.RoadEvent.StartDateAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsEndDateVerified = t.RoadEvent.EndDateAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsStartPositionVerified = t.RoadEvent.BeginningAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsEndPositionVerified = t.RoadEvent.EndingAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            WorkZoneType = WorkZoneType.Static, //default value here.
                            LocationMethod = wzdxOld.RoadEventFeedInfo.DataSources?.FirstOrDefault()?.LocationMethod != null
                                ? wzdxOld.RoadEventFeedInfo.DataSources.FirstOrDefault().LocationMethod
                                : WZDx.Enum.LocationMethod.Unknown, //taken from the first data source
                            VehicleImpact = t.RoadEvent.VehicleImpact,
                            ImpactedCdsCurbZones = null, //not used

                            Lanes = t.RoadEvent.Lanes != null ? (t.RoadEvent.Lanes
                                .Select(t => new WZDx.v42.Lane
                                {
                                    Order = t.Order,
                                    Type = LaneTypeV20ToV41(t.LaneType), //use a converter to convert the old values to latest
                                    Status = t.LaneStatus,
                                    Restrictions = t.LaneRestrictions != null ? (t.LaneRestrictions
                                        .Where(t => RestrictionV31toV41(t.RestrictionType).HasValue)
                                        .Select(t => new WZDx.v42.Restriction
                                        {
                                            RestrictionType = RestrictionV31toV41(t.RestrictionType).Value,
                                            RestrictionValue = t.RestrictionValue,
                                            RestrictionUnit = t.RestrictionUnit
                                        })).ToList() : null
                                })).ToList() : null,
                            BeginningCrossStreet = t.RoadEvent.BeginningCrossStreet,
                            EndingCrossStreet = t.RoadEvent.EndingCrossStreet,
                            BeginningMilepost = t.RoadEvent.BeginningMilepost,
                            EndingMilepost = t.RoadEvent.EndingMilepost,
                            TypeOfWorks = t.RoadEvent.TypeOfWorks != null ? (t.RoadEvent.TypeOfWorks
                                .Select(t => new WZDx.v42.TypeOfWork
                                {
                                    TypeName = t.TypeName,
                                    IsArchitecturalChange = t.IsArchitecturalChange
                                })).ToList() : null,
                            WorkerPresence = t.RoadEvent.WorkersPresent == null ? null : new WZDx.v42.WorkerPresence
                            {
                                AreWorkersPresent = t.RoadEvent.WorkersPresent.Value,
                                Confidence = null,
                                Definition = null,
                                Method = null,
                                WorkerPresenceLastConfirmedDate = null,
                            },
                            ReducedSpeedLimitKph = t.RoadEvent.ReducedSpeedLimit,
                            Restrictions = t.RoadEvent.Restrictions != null ? (t.RoadEvent.Restrictions
                                .Where(t => RestrictionV31toV41(t).HasValue)
                                .Select(t => new WZDx.v42.Restriction
                                {
                                    RestrictionType = RestrictionV31toV41(t).Value,
                                    RestrictionValue = null,
                                    RestrictionUnit = null
                                })).ToList() : null
                        },
                        Geometry = null,
                        BoundingBox = t.BoundingBox != null ? (t.BoundingBox.ToList()) : null,
                    }).ToList(),
                BoundingBox = null,
            };
        }

        /// <summary>
        /// A class to convert the previous WZDxv40 object to the new 42 spec for use.
        /// </summary>
        /// <param name="wzdxOld"></param>
        /// <returns></returns>
        public static WZDx.v42.WzdxRootObject Convert40ToLatest(v40.WzdxRootObject wzdxOld)
        {
            //create a version 42 object from old ver40
            return new WZDx.v42.WzdxRootObject
            {
                FeedInfo = new WZDx.v42.FeedInfo
                {
                    Publisher = wzdxOld.RoadEventFeedInfo.Publisher,
                    License = wzdxOld.RoadEventFeedInfo.License,
                    DataSources = wzdxOld.RoadEventFeedInfo.DataSources != null ?
                        (wzdxOld.RoadEventFeedInfo.DataSources
                        .Select(t => new WZDx.v42.FeedDataSource
                        {
                            DataSourceId = t.DataSourceId,
                            OrganizationName = t.OrganizationName,
                            UpdateDate = t.UpdateDate,
                            UpdateFrequency = t.UpdateFrequency,
                            ContactName = t.ContactName,
                            ContactEmail = t.ContactEmail
                        })).ToList() : new List<WZDx.v42.FeedDataSource>(),
                    UpdateFrequency = wzdxOld.RoadEventFeedInfo.UpdateFrequency,
                    ContactName = wzdxOld.RoadEventFeedInfo.ContactName,
                    ContactEmail = wzdxOld.RoadEventFeedInfo.ContactEmail
                },
                //convert and filter out featurs with no event data
                RoadEventFeature = (wzdxOld.RoadEventFeature.Where(t => t.RoadEvent != null))
                    .Select(t => new WZDx.v42.RoadEventFeature
                    {
                        Id = t.Id,
                        RoadEvent = new WZDx.v42.WorkZoneRoadEvent
                        {
                            CoreDetails = new WZDx.v42.RoadEventCoreDetails
                            {
                                EventType = t.RoadEvent.CoreDetails.EventType,
                                DataSourceId = t.RoadEvent.CoreDetails.DataSourceId,
                                RoadNames = t.RoadEvent.CoreDetails.RoadNames != null ?
                                    (t.RoadEvent.CoreDetails.RoadNames).ToList() : null,
                                Direction = ConvertRoadDirectV40to42(t.RoadEvent.CoreDetails.Direction),
                                RelatedRoadEvents = null,
                                Name = null,
                                Description = t.RoadEvent.CoreDetails.Description,
                                CreationDateTime = t.RoadEvent.CoreDetails.CreationDateTime,
                                UpdateDateTime = t.RoadEvent.CoreDetails.UpdateDateTime,
                            },
                            StartDate = t.RoadEvent.StartDate,
                            EndDate = t.RoadEvent.EndDate,
                            IsStartDateVerified = t.RoadEvent.StartDateAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsEndDateVerified = t.RoadEvent.EndDateAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsStartPositionVerified = t.RoadEvent.BeginningAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            IsEndPositionVerified = t.RoadEvent.EndingAccuracy == WZDx.Enum.SpatialVerification.Verified,
                            WorkZoneType = WorkZoneType.Static, //default value here	
							LocationMethod = t.RoadEvent.LocationMethod,
							VehicleImpact = t.RoadEvent.VehicleImpact,
							ImpactedCdsCurbZones = null, //not used	
							Lanes = t.RoadEvent.Lanes != null ? (t.RoadEvent.Lanes
							.Select(t => new WZDx.v42.Lane
							{
								Order = t.Order,
								Type = (WZDx.Enum.LaneTypeV41)t.Type, //direct conversion only v20 removed,as it was not really a LaneType..
								Status = t.Status,
								Restrictions = t.Restrictions != null ? (t.Restrictions
									.Select(t => new WZDx.v42.Restriction
									{
										RestrictionType = (WZDx.Enum.RestrictionTypeV41)t.RestrictionType,
									    RestrictionValue = t.RestrictionValue,
										RestrictionUnit = t.RestrictionUnit
									})).ToList() : null
							})).ToList() : null,
							BeginningCrossStreet = t.RoadEvent.BeginningCrossStreet,
							EndingCrossStreet = t.RoadEvent.EndingCrossStreet,
							BeginningMilepost = t.RoadEvent.BeginningMilepost,
							EndingMilepost = t.RoadEvent.EndingMilepost,
							TypeOfWorks = t.RoadEvent.TypeOfWorks != null ? (t.RoadEvent.TypeOfWorks
								.Select(t => new WZDx.v42.TypeOfWork
								{
									TypeName = t.TypeName,
									IsArchitecturalChange = t.IsArchitecturalChange
								})).ToList() : null,
							WorkerPresence = t.RoadEvent.WorkerPresence == null ? null : new WZDx.v42.WorkerPresence
							{
								AreWorkersPresent = t.RoadEvent.WorkerPresence.AreWorkersPresent,
								Confidence = t.RoadEvent.WorkerPresence.Confidence,
								Definition = t.RoadEvent.WorkerPresence.Definition,
								Method = t.RoadEvent.WorkerPresence.Method,
								WorkerPresenceLastConfirmedDate = t.RoadEvent.WorkerPresence.WorkerPresenceLastConfirmedDate,
							},
							ReducedSpeedLimitKph = t.RoadEvent.ReducedSpeedLimitKph,
							Restrictions = t.RoadEvent.Restrictions != null ? (t.RoadEvent.Restrictions
								.Select(t => new WZDx.v42.Restriction
								{
									RestrictionType = (WZDx.Enum.RestrictionTypeV41)t.RestrictionType,
									RestrictionValue = t.RestrictionValue,
									RestrictionUnit = t.RestrictionUnit
								})).ToList() : null
						},
						Geometry = null,
						BoundingBox = t.BoundingBox != null ? (t.BoundingBox.ToList()) : null,
					}).ToList(),
				BoundingBox = wzdxOld.BoundingBox != null ? wzdxOld.BoundingBox.ToList() : null,
			};
		}

		/// <summary>
		/// A class to convert the previous WZDxv41 object to the new 42 spec for use.
		/// </summary>
		/// <param name="wzdxOld"></param>
		/// <returns></returns>
		public static WZDx.v42.WzdxRootObject Convert41ToLatest(v41.WzdxRootObject wzdxOld)
		{
			//create a version 42 object from old ver41
			return new WZDx.v42.WzdxRootObject
			{
				FeedInfo = new WZDx.v42.FeedInfo
				{
					Publisher = wzdxOld.FeedInfo.Publisher,
					License = wzdxOld.FeedInfo.License,
					DataSources = wzdxOld.FeedInfo.DataSources != null ?
                        (wzdxOld.FeedInfo.DataSources
                        .Select(t => new WZDx.v42.FeedDataSource
                        {
                            DataSourceId = t.DataSourceId,
                            OrganizationName = t.OrganizationName,
                            UpdateDate = t.UpdateDate,
                            UpdateFrequency = t.UpdateFrequency,
                            ContactName = t.ContactName,
                            ContactEmail = t.ContactEmail
                        })).ToList() : new List<WZDx.v42.FeedDataSource>(),
					UpdateFrequency = wzdxOld.FeedInfo.UpdateFrequency,
					ContactName = wzdxOld.FeedInfo.ContactName,
					ContactEmail = wzdxOld.FeedInfo.ContactEmail
				},
				//convert and filter out featurs with no event data
				RoadEventFeature = (wzdxOld.RoadEventFeature.Where(t => t.RoadEvent != null))
					.Select(t => new WZDx.v42.RoadEventFeature
					{
						Id = t.Id,
						RoadEvent = new WZDx.v42.WorkZoneRoadEvent
						{
							CoreDetails = new WZDx.v42.RoadEventCoreDetails
							{
								EventType = t.RoadEvent.CoreDetails.EventType,
								DataSourceId = t.RoadEvent.CoreDetails.DataSourceId,
								RoadNames = t.RoadEvent.CoreDetails.RoadNames != null ?
                                    (t.RoadEvent.CoreDetails.RoadNames).ToList() : null,
								Direction = ConvertRoadDirectV41to42(t.RoadEvent.CoreDetails.Direction),
                                RelatedRoadEvents = t.RoadEvent.CoreDetails.RelatedRoadEvents != null ? (
									t.RoadEvent.CoreDetails.RelatedRoadEvents.
                                    Select(t => new WZDx.v42.RelatedRoadEvent
                                    {
                                        Id = t.Id,
                                        Type = t.Type
                                    })).ToList() : null,
								Name = t.RoadEvent.CoreDetails.Name,
								Description = t.RoadEvent.CoreDetails.Description,
								CreationDateTime = t.RoadEvent.CoreDetails.CreationDateTime,
								UpdateDateTime = t.RoadEvent.CoreDetails.UpdateDateTime,
							},
							StartDate = t.RoadEvent.StartDate,
							EndDate = t.RoadEvent.EndDate,
							IsStartDateVerified = t.RoadEvent.IsStartDateVerified,
							IsEndDateVerified = t.RoadEvent.IsEndDateVerified,
							IsStartPositionVerified = t.RoadEvent.IsStartPositionVerified,
							IsEndPositionVerified = t.RoadEvent.IsEndPositionVerified,
							WorkZoneType = WorkZoneType.Static, //default value here
							LocationMethod = t.RoadEvent.LocationMethod,
							VehicleImpact = t.RoadEvent.VehicleImpact,
							ImpactedCdsCurbZones = null, //not used
							Lanes = t.RoadEvent.Lanes != null ? (t.RoadEvent.Lanes
								.Select(t => new WZDx.v42.Lane
								{
									Order = t.Order,
									Type = t.Type, //direct conversion only v20 removed,as it was not really a LaneType..
									Status = t.Status,
									Restrictions = t.Restrictions != null ? (t.Restrictions
										.Select(t => new WZDx.v42.Restriction
										{
											RestrictionType = t.RestrictionType,
											RestrictionValue = t.RestrictionValue,
											RestrictionUnit = t.RestrictionUnit
										})).ToList(): null
								})).ToList(): null,
							BeginningCrossStreet = t.RoadEvent.BeginningCrossStreet,
							EndingCrossStreet = t.RoadEvent.EndingCrossStreet,
							BeginningMilepost = t.RoadEvent.BeginningMilepost,
							EndingMilepost = t.RoadEvent.EndingMilepost,
							TypeOfWorks = t.RoadEvent.TypeOfWorks != null ? (t.RoadEvent.TypeOfWorks
                                .Select(t => new WZDx.v42.TypeOfWork
                                {
                                    TypeName = t.TypeName,
                                    IsArchitecturalChange = t.IsArchitecturalChange
                                })).ToList() : null,
							WorkerPresence = t.RoadEvent.WorkerPresence == null ? null : new WZDx.v42.WorkerPresence
							{
								AreWorkersPresent = t.RoadEvent.WorkerPresence.AreWorkersPresent,
								Confidence = t.RoadEvent.WorkerPresence.Confidence,
								Definition = t.RoadEvent.WorkerPresence.Definition,
								Method = t.RoadEvent.WorkerPresence.Method,
								WorkerPresenceLastConfirmedDate = t.RoadEvent.WorkerPresence.WorkerPresenceLastConfirmedDate,
							},
							ReducedSpeedLimitKph = t.RoadEvent.ReducedSpeedLimitKph,
							Restrictions = t.RoadEvent.Restrictions != null ? (t.RoadEvent.Restrictions
                                .Select(t => new WZDx.v42.Restriction
                                {
                                    RestrictionType = t.RestrictionType,
                                    RestrictionValue = t.RestrictionValue,
                                    RestrictionUnit = t.RestrictionUnit
                                })).ToList() : null,
						},
						Geometry = null,
						BoundingBox = t.BoundingBox != null ? (t.BoundingBox.ToList()) : null,
					}).ToList(),
				BoundingBox = wzdxOld.BoundingBox != null ? wzdxOld.BoundingBox.ToList() : null,
			};
		}

        /// <summary>
        /// This method parses and converts the version42 parse to JLws exposure data. NOTE only supports latest 42 feed format at this
        /// time due to structure being vastly different. 
        /// </summary>
        /// <param name="wzdx"></param>
        /// <param name="jlWorkzoneId"></param>
        /// <param name="featureId"></param>
        /// <returns></returns>
        public static WzdxWorkzoneActivity WorkzoneActivityFromRoadEvent(WZDx.v42.WorkZoneRoadEvent wzdx, int jlWorkzoneId, string featureId)
        {
            // WZDx::WorkzoneActivityFromRoadEvent builds the record from a v4.2 event. The feature
            // id is kept as SubIdentifier only when it does not parse as a GUID, so "1234" is
            // stored while a GUID string, or null, leaves SubIdentifier null. Each Is…Verified
            // flag becomes Verified or NonVerified, and the speed limit in kph is cast to float
            // into Kmh. Null lists become empty lists rather than null. Lane types pass through
            // LaneTypeNewToOld, which loses left and right. CoreDetails is read without a null
            // check, so it must be set.
            var exposure = new WzdxWorkzoneActivity
            {
                IsExposedPublicly = true, // sets exposed as true
                WorkzoneId = jlWorkzoneId,// uses JLid
                SubIdentifier = Guid.TryParse(featureId, out _) ? null : featureId, // if not guid, but number or other id, add as sub identifier
                EventStatus = wzdx.EventStatus, // event basic conversion values
                BeginningAccuracy = wzdx.IsStartPositionVerified ? SpatialVerification.Verified : SpatialVerification.NonVerified,
                EndingAccuracy = wzdx.IsEndPositionVerified ? SpatialVerification.Verified : SpatialVerification.NonVerified,
                StartDate = wzdx.StartDate,
                EndDate = wzdx.EndDate,
                StartDateAccuracy = wzdx.IsStartDateVerified ? SpatialVerification.Verified : SpatialVerification.NonVerified,
                EndDateAccuracy = wzdx.IsEndDateVerified ? SpatialVerification.Verified : SpatialVerification.NonVerified,
                ReducedSpeedLimit = wzdx.ReducedSpeedLimitKph == null ? null : new SpeedUnit { Kmh = (float)wzdx.ReducedSpeedLimitKph.Value },
                CreationDateTime = wzdx.CoreDetails.CreationDateTime,
                UpdateDateTime = wzdx.CoreDetails.UpdateDateTime,
                VehicleImpact = wzdx.VehicleImpact,
                LocationMethod = wzdx.LocationMethod,
                WorkersPresent = wzdx.WorkerPresence?.AreWorkersPresent, // workers present stats
                WorkerPresenceMethod = wzdx.WorkerPresence?.Method,
                WorkerPresenceConfidence = wzdx.WorkerPresence?.Confidence,
                WorkZoneType = wzdx.WorkZoneType,
                TypeOfWorkList = wzdx.TypeOfWorks != null ? wzdx.TypeOfWorks
                    .Select(w => new TypeOfWork
                    {
                        TypeName = w.TypeName,
                        IsArchitecturalChange = w.IsArchitecturalChange
                    }).ToList() : new List<TypeOfWork>(),
                LaneList = wzdx.Lanes != null ? wzdx.Lanes
                    .Select(t => new Lane
                    {
                        LaneEdgeReference = default,
                        LaneOrder = t.Order,
                        LaneStatus = t.Status,
                        LaneType = LaneTypeNewToOld(t.Type),
                        LaneRestrictionList = t.Restrictions != null ? t.Restrictions
                            .Select(l => new Database.Restriction
                            {
                                Type = l.RestrictionType,
                                Unit = l.RestrictionUnit,
                                Value = l.RestrictionValue
                            }).ToList() : new List<Database.Restriction>()
                    }).ToList() : new List<Lane>(),
                Restrictions = wzdx.Restrictions != null ? wzdx.Restrictions
                    .Select(r => new Database.Restriction
                    {
                        Type = r.RestrictionType,
                        Unit = r.RestrictionUnit,
                        Value = r.RestrictionValue
                    }).ToList() : new List<Database.Restriction>(),
                RelatedRoadEvent = wzdx.CoreDetails.RelatedRoadEvents != null ? wzdx.CoreDetails.RelatedRoadEvents
                    .Select(r => new Database.RelatedRoadEvent
                    {
                        Type = r.Type,
                        RelatedId = r.Id
                    }).ToList() : new List<Database.RelatedRoadEvent>(),
            };
            // The record is only built and returned; this method does not store it. Every activity
            // created here starts with IsExposedPublicly set to true.
            return exposure;
		}
	}
}
