/*
 * ActivateMessage is 1, ActivateTask is 3 and ServiceBusCommand is 4; the number 2 has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum DayPlanActionType
{
    ActivatePhasePlan,
    ActivateMessage,
    ActivateTask = 3,
    ServiceBusCommand
}
