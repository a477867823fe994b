/*
 * Holds a traffic-light phase plan as a protobuf-serializable container: the intersection pattern,
 * the driving side, a version number, and lists of segments, sequences and units. Each setter
 * calls OnPropertyChanged only when the value differs. Sequences are looked up by SequenceType
 * with SingleOrDefault, so a plan may hold at most one sequence per type. Getters never add
 * anything. The matching setters first add a placeholder sequence from CreateNewSequence when none
 * exists, and the value then replaces that sequence's single cycle. Create builds a new plan whose
 * segment and unit counts follow from the pattern, and GetManyRelations pairs this plan's lists
 * with another plan's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TrafficLight;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract]
    public class TrafficLightPhasePlan : ContainerBase
    {
        public TrafficLightPhasePlan() { }

        /// <summary>
        /// Computed from the class, so it is excluded from serialization.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type { get { return ContainerType.PhasePlan; } }

        private DrivingSide _drivingSide;
        /// <summary>
        /// Tags 1 to 6 identify the fields on the wire, so renumbering them breaks reading plans
        /// serialized earlier.
        /// </summary>
        [ProtoMember(1)]
        public DrivingSide DrivingSide
        {
            get { return _drivingSide; }
            set
            {
                if (_drivingSide == value) return;
                _drivingSide = value;
                // OnPropertyChanged is called with the JamProperty key only after the field is
                // updated, and not at all when the value is unchanged.
                OnPropertyChanged(JamProperty.DrivingSide);
            }
        }

        private Pattern _pattern;
        [ProtoMember(2)]
        public Pattern Pattern
        {
            get { return _pattern; }
            set
            {
                if (_pattern == value) return;
                _pattern = value;
                OnPropertyChanged(JamProperty.Pattern);
            }
        }

        private ushort _phasePlanVersion;
        /// <summary>
        /// A ushort limits the version to 0 through 65535.
        /// </summary>
        [ProtoMember(3)]
        public ushort PhasePlanVersion
        {
            get { return _phasePlanVersion; }
            set
            {
                if(_phasePlanVersion == value) return;
                _phasePlanVersion = value;
                OnPropertyChanged(JamProperty.PhasePlanVersion);
            }
        }

        private List<TrafficLightSegment> _trafficLightSegment = [];
        /// <summary>
        /// OverwriteList makes deserialization replace the list instead of appending to the empty
        /// list the field starts with.
        /// </summary>
        [ProtoMember(4, OverwriteList = true)]
        public List<TrafficLightSegment> TrafficLightSegment
        {
            get { return _trafficLightSegment; }
            set
            {
                // List does not override Equals, so this is a reference check: assigning a
                // different list with equal contents still raises the notification.
                if (Equals(_trafficLightSegment, value)) return;
                _trafficLightSegment = value;
                OnPropertyChanged(JamProperty.TrafficLightSegment);
            }
        }

        private List<TrafficLightSequence> _sequences = [];
        [ProtoMember(5, OverwriteList = true)]
        public List<TrafficLightSequence> Sequences
        {
            get { return _sequences; }
            set
            {
                if (Equals(_sequences, value)) return;
                _sequences = value;
                OnPropertyChanged(JamProperty.Sequences);
            }
        }

        private List<TrafficLightUnit> _trafficLightUnit = [];
        [ProtoMember(6, OverwriteList = true)]
        public List<TrafficLightUnit> TrafficLightUnit
        {
            get { return _trafficLightUnit; }
            set
            {
                if (Equals(_trafficLightUnit, value)) return;
                _trafficLightUnit = value;
                OnPropertyChanged(JamProperty.TrafficLightUnit);
            }
        }

        /// <summary>
        /// Returns the Normal sequence's live cycle list, so edits to it change the plan. Returns
        /// null when no Normal sequence exists. More than one Normal sequence makes SingleOrDefault
        /// throw.
        /// </summary>
        public List<TrafficLightCycle> GetNormalSequence()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Normal);
            if (sequence != null)
            {
                return sequence.Cycles;
            }
            return null;
        }

        /// <summary>
        /// Replaces the cycles of the Normal sequence. When none exists, a new Normal sequence is
        /// added with these cycles.
        /// </summary>
        public void SetNormalSequence(List<TrafficLightCycle> value)
        {
            // As in GetNormalSequence, two Normal sequences make this throw before anything is
            // changed.
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Normal);
            if (sequence != null)
            {
                sequence.Cycles = value;
            }
            else
            {
                // The placeholder cycle from CreateNewSequence is discarded at once, because
                // Cycles is reassigned to the caller's list.
                AddSequence(CreateNewSequence(SequenceType.Normal, 10, 10)).Cycles = value;
            }
        }

        /// <summary>
        /// Returns the one cycle of the Detector1 sequence, or null when that sequence is missing
        /// or holds zero or several cycles. The other trigger, emergency, manual and pedestrian
        /// getters follow the same rule for their own types.
        /// </summary>
        public TrafficLightCycle GetTriggerCycle1()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector1);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        /// <summary>
        /// Overwrites the single cycle in place. If the sequence holds zero or several cycles, the
        /// value is ignored. When the lookup finds nothing, a sequence from CreateNewSequence is
        /// added to the plan first.
        /// </summary>
        public void SetTriggerCycle1(TrafficLightCycle value)
        {
            // A freshly created sequence always holds exactly one cycle, so on a plan without one
            // the count check passes and the placeholder is replaced. For example,
            // SetTriggerCycle1(c) on a plan without Detector1 leaves one Detector1 sequence whose
            // only cycle is c.
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector1) ?? AddSequence(CreateNewSequence(SequenceType.Detector1, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                // Replaces by index, so the old cycle object is no longer part of the plan.
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetTriggerCycle2()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector2);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        /// <summary>
        /// Same behaviour as SetTriggerCycle1, for Detector2. The remaining single-cycle setters
        /// below repeat it for their own types.
        /// </summary>
        public void SetTriggerCycle2(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector2) ?? AddSequence(CreateNewSequence(SequenceType.Detector2, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetTriggerCycle3()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector3);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        public void SetTriggerCycle3(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector3) ?? AddSequence(CreateNewSequence(SequenceType.Detector3, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetTriggerCycle4()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector4);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        public void SetTriggerCycle4(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Detector4) ?? AddSequence(CreateNewSequence(SequenceType.Detector4, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetEmergencyCycle()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Emergency);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        public void SetEmergencyCycle(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Emergency) ?? AddSequence(CreateNewSequence(SequenceType.Emergency, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetManualCycle()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Manual);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        public void SetManualCycle(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Manual) ?? AddSequence(CreateNewSequence(SequenceType.Manual, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        public TrafficLightCycle GetPedestrianCycle()
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Pedestrian);
            if (sequence != null && sequence.Cycles.Count() == 1)
            {
                return sequence.Cycles.ElementAt(0);
            }
            return null;
        }

        public void SetPedestrianCycle(TrafficLightCycle value)
        {
            TrafficLightSequence sequence = Sequences.SingleOrDefault(t => t.Type == SequenceType.Pedestrian) ?? AddSequence(CreateNewSequence(SequenceType.Pedestrian, 10, 10));
            if (sequence.Cycles.Count() == 1)
            {
                sequence.Cycles[0] = value;
            }
        }

        /// <summary>
        /// Builds a sequence holding one cycle with one phase: timeMin and timeMax as given,
        /// GapTime 1 and all four direction states Undefined. Every caller in this class passes 10
        /// and 10.
        /// </summary>
        public static TrafficLightSequence CreateNewSequence(SequenceType type, int timeMin, int timeMax)
        {
            var sequence = new TrafficLightSequence{ Type = type };
            var phase = new TrafficLightPhase { TimeMin = timeMin, TimeMax = timeMax, GapTime = 1, BottomState = Direction.Undefined, LeftState = Direction.Undefined, TopState = Direction.Undefined, RightState = Direction.Undefined };
            var cycle = new TrafficLightCycle();
            cycle.Phases.Add(phase);
            sequence.Cycles.Add(cycle);
            return sequence;
        }

        /// <summary>
        /// Returns its argument so the setters can use it inside their ?? fallbacks.
        /// </summary>
        private TrafficLightSequence AddSequence(TrafficLightSequence sequence)
        {
            Sequences.Add(sequence);
            return sequence;
        }

        /// <summary>
        /// Builds a named plan whose segment and unit lists are sized by pattern: Cross gets 6
        /// segments and 4 units, T gets 3 and 3, TwoWay or Shuttle gets 1 and 2, and One gets 1 and
        /// 1. Any other pattern leaves both lists empty. Sequences stay empty and PhasePlanVersion
        /// stays 0.
        /// </summary>
        public static TrafficLightPhasePlan Create(string name, Pattern pattern, DrivingSide drivingSide, int readClearanceTime, int yellowTime)
        {
            TrafficLightPhasePlan phasePlan = new()
            {
                Name = name,
                Pattern = pattern,
                DrivingSide = drivingSide,
            };
            // Both counts stay 0 for patterns not listed in the switch, so neither loop runs.
            int segAmount = 0;
            int unitAmount = 0;
            switch(pattern)
            {
                case Pattern.Cross:
                    {
                        segAmount = 6;
                        unitAmount = 4;
                        break;
                    }
                case Pattern.T:
                    {
                        segAmount = 3;
                        unitAmount = 3;
                        break;
                    }
                case Pattern.TwoWay:
                case Pattern.Shuttle:
                    {
                        segAmount = 1;
                        unitAmount = 2;
                        break;
                    }
                case Pattern.One:
                    {
                        segAmount = 1;
                        unitAmount = 1;
                        break;
                    }
            }
            // Every segment gets the same red clearance and yellow times, with distance and speed
            // zero. The casts to short wrap values above 32767 in an unchecked context; for
            // example, 70000 becomes 4464.
            for (int i = 0; i < segAmount; i++)
            {
                TrafficLightSegment seg = new()
                {
                    Distance = 0,
                    Speed = 0,
                    RedCt = (short)readClearanceTime,
                    YellowT = (short)yellowTime
                };
                phasePlan.TrafficLightSegment.Add(seg);
            }

            for (int i = 0; i < unitAmount; i++)
            {
                TrafficLightUnit unit = new()
                {
                    AdvanceWarning = 0
                };
                phasePlan.TrafficLightUnit.Add(unit);
            }
            return phasePlan;
        }

        /// <summary>
        /// Adds to the base pairs one (old, new) pair per list, in the order sequences, segments,
        /// units. When newVal is not a phase plan, only the base pairs are returned.
        /// </summary>
        public override List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal)
        {
            var pairs = base.GetManyRelations(newVal);
            if (newVal is TrafficLightPhasePlan tlnew)
            {
                pairs.Add(new KeyValuePair<object, object>(Sequences, tlnew.Sequences));
                pairs.Add(new KeyValuePair<object, object>(TrafficLightSegment, tlnew.TrafficLightSegment));
                pairs.Add(new KeyValuePair<object, object>(TrafficLightUnit, tlnew.TrafficLightUnit));
            }
            return pairs;
        }
    }
}
