/*
 * Work-zone activity records and their child items, as protobuf-net stores them.
 * WzdxWorkzoneActivity is the database entity: it has no single related entity, and
 * GetManyRelations hands a caller its four child lists paired with the same lists of another
 * activity. TypeOfWork, Lane, Restriction and RelatedRoadEvent are plain data held in those lists,
 * and a Lane nests its own Restriction list. The ProtoMember numbers are the wire tags under which
 * each value is stored.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.WZDx.Enum;

namespace BelteDex.JamLogic.Model.WZDx.Database
{
    /// <summary>
    /// A work-zone activity as stored for a work zone (WorkzoneId): the WZDx road event details
    /// the feed publishes, with its child lists.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class WzdxWorkzoneActivity : IDatabaseEntity
    {
        /// <summary>
        /// Each number is a wire tag. Changing or reusing one makes stored data read back into the
        /// wrong member.
        /// </summary>
        [ProtoMember(1)] public int Id { get; set; }
        [ProtoMember(2)] public bool IsExposedPublicly { get; set; }
        [ProtoMember(3)] public int WorkzoneId { get; set; }
        [ProtoMember(4)] public string SubIdentifier { get; set; }
        [ProtoMember(5)] public EventStatus? EventStatus { get; set; }
        [ProtoMember(6)] public SpatialVerification BeginningAccuracy { get; set; }
        [ProtoMember(7)] public SpatialVerification EndingAccuracy { get; set; }
        [ProtoMember(8)] public DateTime StartDate { get; set; }
        [ProtoMember(9)] public DateTime EndDate { get; set; }
        [ProtoMember(10)] public SpatialVerification StartDateAccuracy { get; set; }
        [ProtoMember(11)] public SpatialVerification EndDateAccuracy { get; set; }
        [ProtoMember(12)] public SpeedUnit ReducedSpeedLimit { get; set; }
        [ProtoMember(13)] public DateTime? CreationDateTime { get; set; }
        [ProtoMember(14)] public DateTime? UpdateDateTime { get; set; }
        [ProtoMember(15)] public VehicleImpact VehicleImpact { get; set; }
        [ProtoMember(16)] public LocationMethod LocationMethod { get; set; }
        [ProtoMember(17)] public bool? WorkersPresent { get; set; }
        [ProtoMember(18)] public WorkerPresenceMethod? WorkerPresenceMethod { get; set; }
        [ProtoMember(19)] public WorkerPresenceConfidence? WorkerPresenceConfidence { get; set; }
        [ProtoMember(20)] public WorkZoneType? WorkZoneType { get; set; }
        /// <summary>
        /// The lists start empty, so an activity built in code has no null child list when
        /// GetManyRelations pairs it.
        /// </summary>
        [ProtoMember(21)] public List<TypeOfWork> TypeOfWorkList { get; set; } = [];
        [ProtoMember(22)] public List<Lane> LaneList { get; set; } = [];
        [ProtoMember(23)] public List<Restriction> Restrictions { get; set; } = [];
        [ProtoMember(24)] public List<RelatedRoadEvent> RelatedRoadEvent { get; set; } = [];

        /// <summary>
        /// The activity points to no other single entity, so this returns an empty list whatever
        /// newVal is.
        /// </summary>
        public List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal) => [];

        /// <summary>
        /// Pairs each child list with the matching list of newVal when it is an activity too.
        /// </summary>
        public List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            // When newVal is null or not an activity, the 'is' test fails and the empty list is
            // returned.
            var pairs = new List<KeyValuePair<object, object>>();
            if (newVal is WzdxWorkzoneActivity other)
            {
                // The current list is the Key and newVal's list is the Value. For example, an
                // activity with 2 lanes compared with one holding 3 lanes gives the pair (2-item
                // list, 3-item list).
                pairs.Add(new(TypeOfWorkList, other.TypeOfWorkList));
                pairs.Add(new(LaneList, other.LaneList));
                pairs.Add(new(Restrictions, other.Restrictions));
                pairs.Add(new(RelatedRoadEvent, other.RelatedRoadEvent));
            }
            return pairs;
        }
    }

    [Serializable]
    [ProtoContract]
    public class TypeOfWork
    {
        /// <summary>
        /// This is nullable, so null (not stated) can be told apart from false.
        /// </summary>
        [ProtoMember(1)] public WorkTypeName TypeName { get; set; }
        [ProtoMember(2)] public bool? IsArchitecturalChange { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class Lane
    {
        [ProtoMember(1)] public LaneEdgeReference LaneEdgeReference { get; set; }
        [ProtoMember(2)] public int LaneOrder { get; set; }
        [ProtoMember(3)] public LaneStatus LaneStatus { get; set; }
        [ProtoMember(4)] public LaneTypeV20 LaneType { get; set; }
        /// <summary>
        /// These restrictions belong to the lane. GetManyRelations pairs only the activity-level
        /// Restrictions list, not these nested ones.
        /// </summary>
        [ProtoMember(5)] public List<Restriction> LaneRestrictionList { get; set; } = [];
    }

    [Serializable]
    [ProtoContract]
    public class Restriction
    {
        [ProtoMember(1)] public RestrictionTypeV41 Type { get; set; }
        /// <summary>
        /// Unit and Value may both be null, so a restriction can carry only its type.
        /// </summary>
        [ProtoMember(2)] public UnitOfMeasurement? Unit { get; set; }
        [ProtoMember(3)] public double? Value { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class RelatedRoadEvent
    {
        [ProtoMember(1)] public RelatedRoadEventType Type { get; set; }
        [ProtoMember(2)] public string RelatedId { get; set; }
    }
}
