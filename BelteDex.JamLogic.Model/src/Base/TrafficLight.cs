using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.TrafficLight
{
    /// <summary>
    /// A sequence of cycles of a portable traffic-light plan; Type says when it runs.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TrafficLightSequence
    {
        [ProtoMember(1)]
        public SequenceType Type { get; set; }

        [ProtoMember(2, OverwriteList = true)]
        public List<TrafficLightCycle> Cycles { get; set; } = [];
    }

    [Serializable]
    [ProtoContract]
    public class TrafficLightCycle
    {
        [ProtoMember(1, OverwriteList = true)]
        public List<TrafficLightPhase> Phases { get; set; } = [];
    }

    /// <summary>
    /// One phase: its minimum and maximum time, gap time (seconds), and the light shown on each
    /// of the four approaches.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TrafficLightPhase
    {
        [ProtoMember(1)]
        public int TimeMin { get; set; }

        [ProtoMember(2)]
        public int TimeMax { get; set; }

        [ProtoMember(3)]
        public int GapTime { get; set; }

        [ProtoMember(4)]
        public Direction BottomState { get; set; }

        [ProtoMember(5)]
        public Direction LeftState { get; set; }

        [ProtoMember(6)]
        public Direction TopState { get; set; }

        [ProtoMember(7)]
        public Direction RightState { get; set; }
    }

    /// <summary>
    /// A road segment between two lights: its length, speed, red clearance and yellow time.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TrafficLightSegment
    {
        [ProtoMember(1)]
        public int Distance { get; set; }

        [ProtoMember(2)]
        public int Speed { get; set; }

        [ProtoMember(3)]
        public short RedCt { get; set; }

        [ProtoMember(4)]
        public short YellowT { get; set; }
    }

    [Serializable]
    [ProtoContract]
    public class TrafficLightUnit
    {
        [ProtoMember(1)]
        public int AdvanceWarning { get; set; }
    }

    /// <summary>
    /// The intersection layout a portable traffic-light system drives.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TrafficLightIntersections : IDatabaseEntity
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public Pattern Pattern { get; set; }

        [ProtoMember(3)]
        public DrivingSide DrivingSide { get; set; }

        public List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal) => [];

        public List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal) => [];
    }
    /// <summary>
    /// One unit of a portable traffic-light system as configured: its radio address (5001 is
    /// unit 1) and where it stands, when known.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TrafficLightConfiguration
    {
        [ProtoMember(1)]
        public int Address { get; set; }

        [ProtoMember(2)]
        public double? Latitude { get; set; }

        [ProtoMember(3)]
        public double? Longitude { get; set; }
    }

    /// <summary>
    /// The radio link counters of one traffic-light unit, as the TLD status-comm log holds them.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class TldStatusComm
    {
        public int RequestCount { get; set; }
        public int ResponseCount { get; set; }
        public int ResponseSuccessCount { get; set; }
        public int ResponseFailCount { get; set; }
        public int Retries { get; set; }
        public int Rssi { get; set; }
    }
}
