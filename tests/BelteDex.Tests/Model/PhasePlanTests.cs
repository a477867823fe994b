/*
 * Checks the two phase-plan models. A TldPhasePlan is encoded to controller bytes and back, and to
 * JSON and back, with phase timings, movement fields and per-index time arrays compared by
 * AssertSamePhases. A TrafficLightPhasePlan is built from a pattern and gets new sequences. Its
 * typed cycle accessors are exercised too: they add missing sequences and ignore sequences that
 * hold more than one cycle.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.TLD;
using BelteDex.JamLogic.Model.TrafficLight;
using Newtonsoft.Json.Linq;

namespace BelteDex.Tests.Model
{
    public class PhasePlanTests
    {
        /// <summary>
        /// Gives each compared field a non-default value and sets the time arrays at several
        /// indices, so a field lost in either encoding shows up.
        /// </summary>
        private static TldPhasePlan Plan()
        {
            var plan = new TldPhasePlan { Name = "Main", Pattern = Pattern.T, ProfileMode = TldProfileMode.StaticPhase, IsManualControl = true };
            plan.Cycle.Add(new TldPhase { MinGreen = 5, MaxGreens = [20, 30], Yellow = 4, RedClearance = 2, MovementsField = 0x11, FlashingRedMovementsField = 0x4, ActivationType = TldActivationType.Call });
            plan.Cycle.Add(new TldPhase { Yellow = 3, FlashingYellowMovementsField = 0x2, ActivationType = TldActivationType.MinRecall });
            plan.AdvanceWarningTime[1] = 7;
            plan.RedClearanceTimeSegments[11] = 9;
            plan.YellowTimeSegments[0] = 4;
            return plan;
        }

        /// <summary>
        /// Leaves out Name and IsManualControl, so the same check serves both the byte and the JSON
        /// round trips.
        /// </summary>
        private static void AssertSamePhases(TldPhasePlan expected, TldPhasePlan actual)
        {
            Assert.Equal(expected.Cycle.Count, actual.Cycle.Count);
            foreach (var (e, a) in expected.Cycle.Zip(actual.Cycle))
            {
                Assert.Equal(e.MaxGreens, a.MaxGreens);
                Assert.Equal((e.MinGreen, e.Yellow, e.RedClearance, e.MovementsField, e.FlashingYellowMovementsField, e.FlashingRedMovementsField, e.ActivationType),
                    (a.MinGreen, a.Yellow, a.RedClearance, a.MovementsField, a.FlashingYellowMovementsField, a.FlashingRedMovementsField, a.ActivationType));
            }
            Assert.Equal(expected.AdvanceWarningTime, actual.AdvanceWarningTime);
            Assert.Equal(expected.RedClearanceTimeSegments, actual.RedClearanceTimeSegments);
            Assert.Equal(expected.YellowTimeSegments, actual.YellowTimeSegments);
            Assert.Equal((expected.Pattern, expected.ProfileMode), (actual.Pattern, actual.ProfileMode));
        }

        [Fact]
        public void TldPhasePlanRoundTripsThroughControllerBytesAndJson()
        {
            var plan = Plan();
            var bytes = plan.ToByteArray().ToArray();
            // The first eight bytes are 56786 and then 2, each written as a uint in BitConverter's
            // byte order.
            Assert.Equal(BitConverter.GetBytes(56786U).Concat(BitConverter.GetBytes(2U)), bytes[..8]);

            // Starting from a plan named Old shows that FromArray takes the name from the bytes.
            var back = new TldPhasePlan { Name = "Old" };
            back.FromArray(bytes);
            Assert.Equal("Main", back.Name); // replaced, not appended to
            AssertSamePhases(plan, back);
            // On a little-endian machine this turns the second leading value from 2 into 3, and
            // FromArray throws.
            bytes[4] = 3;
            Assert.Throws<Exception>(() => new TldPhasePlan().FromArray(bytes));

            // The JSON holds the plan's own settings only, not the container's name or id.
            var json = plan.SerializedData;
            Assert.Null(JObject.Parse(json)["Name"]);
            var copy = new TldPhasePlan { Name = "Other" };
            // Setting SerializedData restores the plan's settings, including IsManualControl, but
            // leaves the name as Other.
            copy.SerializedData = json;
            Assert.Equal("Other", copy.Name);
            Assert.True(copy.IsManualControl);
            AssertSamePhases(plan, copy);
        }

        [Fact]
        public void TrafficLightPhasePlanBuildsLayoutsAndKeepsItsCycles()
        {
            // The two trailing arguments become every segment's RedCt and YellowT. A cross pattern
            // gives six segments and four units, a shuttle one segment and two units, and
            // Undefined no segments.
            var cross = TrafficLightPhasePlan.Create("Cross", Pattern.Cross, DrivingSide.Left, 3, 4);
            Assert.Equal(("Cross", DrivingSide.Left, 6, 4), (cross.Name, cross.DrivingSide, cross.TrafficLightSegment.Count, cross.TrafficLightUnit.Count));
            Assert.All(cross.TrafficLightSegment, s => Assert.Equal(((short)3, (short)4), (s.RedCt, s.YellowT)));
            Assert.Equal((1, 2), (TrafficLightPhasePlan.Create("S", Pattern.Shuttle, DrivingSide.Right, 1, 1).TrafficLightSegment.Count, TrafficLightPhasePlan.Create("S", Pattern.Shuttle, DrivingSide.Right, 1, 1).TrafficLightUnit.Count));
            Assert.Empty(TrafficLightPhasePlan.Create("U", Pattern.Undefined, DrivingSide.Right, 1, 1).TrafficLightSegment);
            Assert.Empty(cross.Sequences);

            // A new manual sequence holds one cycle with one phase: the minimum and maximum times
            // are the arguments, the gap time is 1 and the top state is undefined.
            var manual = TrafficLightPhasePlan.CreateNewSequence(SequenceType.Manual, 5, 9);
            var phase = Assert.Single(Assert.Single(manual.Cycles).Phases);
            Assert.Equal((SequenceType.Manual, 5, 9, 1, Direction.Undefined), (manual.Type, phase.TimeMin, phase.TimeMax, phase.GapTime, phase.TopState));

            // Setting a cycle on a plan without that sequence adds the sequence and keeps the cycle.
            Assert.Null(cross.GetTriggerCycle1());
            var trigger = new TrafficLightCycle();
            cross.SetTriggerCycle1(trigger);
            Assert.Same(trigger, cross.GetTriggerCycle1());
            var normal = new List<TrafficLightCycle> { new(), new() };
            cross.SetNormalSequence(normal);
            Assert.Same(normal, cross.GetNormalSequence());
            cross.SetPedestrianCycle(new TrafficLightCycle());
            // Missing sequences are appended in the order the setters ran: detector 1 for the
            // trigger cycle, then normal, then pedestrian.
            Assert.Equal(new[] { SequenceType.Detector1, SequenceType.Normal, SequenceType.Pedestrian }, cross.Sequences.Select(s => s.Type));

            // A single-cycle sequence that holds several cycles is neither read nor written.
            cross.Sequences.Add(new TrafficLightSequence { Type = SequenceType.Emergency, Cycles = { new(), new() } });
            cross.SetEmergencyCycle(trigger);
            Assert.Null(cross.GetEmergencyCycle());
            Assert.DoesNotContain(trigger, cross.Sequences.Single(s => s.Type == SequenceType.Emergency).Cycles);
        }
    }
}
