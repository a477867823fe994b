/*
 * Protobuf round trip of a server action schedule, followed by the date check on its one
 * condition. The schedule is written to a memory stream through the base type Schedule and read
 * back the same way. The restored object must still be a ServerActionSchedule, and its condition
 * must keep its order, start date and three day-plan actions of different kinds, each with its own
 * fields. The restored condition's Verify is then tried on dates around its start date.
 */
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Containers;
using BelteDex.JamLogic.Model.Scheduling;
using BelteDex.JamLogic.Model.TaskParams;
using ProtoBuf;

namespace BelteDex.Tests.Model
{
    public class ScheduleConditionTests
    {
        [Fact]
        public void ScheduleKeepsItsDayPlanStepsAndAConditionAppliesFromItsStartDate()
        {
            // Typing the variable as the base Schedule makes the serializer record and restore the
            // derived type, which the IsType check on reading depends on.
            Schedule schedule = new ServerActionSchedule
            {
                Conditions =
                {
                    new ScheduleCondition
                    {
                        Order = 2, StartDate = new DateTime(2024, 5, 6),
                        Actions =
                        {
                            new ActivateMessageDayPlanAction { Time = 23400, MessageId = 7, Type = DayPlanActionType.ActivateMessage },
                            new ActivateTaskDayPlanAction { Time = 0, TaskType = TaskType.SetSpeedTrailerTriggers, Type = DayPlanActionType.ActivateTask,
                                TaskParam = new SetSpeedTrailerTriggersTaskParam { DeviceId = 4 } },
                            new ActivatePhasePlanDayPlanAction { Time = 60, PhasePlanId = null },
                        }
                    }
                }
            };
            using var ms = new MemoryStream();
            Serializer.Serialize(ms, schedule);
            // Serialize leaves the stream at its end, and Deserialize reads from the current
            // position, so without the rewind nothing would be read.
            ms.Position = 0;
            // Assert.Single fails if the round trip drops or duplicates a condition.
            var condition = Assert.Single(Assert.IsType<ServerActionSchedule>(Serializer.Deserialize<Schedule>(ms)).Conditions);

            Assert.Equal((2, new DateTime(2024, 5, 6)), (condition.Order, condition.StartDate));
            var message = Assert.IsType<ActivateMessageDayPlanAction>(condition.Actions[0]);
            // Time and MessageId are read through .Value, so this also fails if either comes back
            // without a value.
            Assert.Equal((23400u, 7, DayPlanActionType.ActivateMessage), (message.Time.Value, message.MessageId.Value, message.Type));
            var task = Assert.IsType<ActivateTaskDayPlanAction>(condition.Actions[1]);
            Assert.Equal(4, Assert.IsType<SetSpeedTrailerTriggersTaskParam>(task.TaskParam).DeviceId);
            Assert.Null(Assert.IsType<ActivatePhasePlanDayPlanAction>(condition.Actions[2]).PhasePlanId);

            // The start day counts whatever its hour; the day before does not.
            Assert.True(condition.Verify(new DateTime(2024, 5, 6, 23, 0, 0)));
            // A date weeks after the start, in a later month, also passes.
            Assert.True(condition.Verify(new DateTime(2024, 6, 1)));
            Assert.False(condition.Verify(new DateTime(2024, 5, 5, 23, 59, 0)));
        }
    }
}
