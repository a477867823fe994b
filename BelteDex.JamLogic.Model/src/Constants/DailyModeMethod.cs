/*
 * Two methods, with Step at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum DailyModeMethod
{
    Step = 0,
    WorkingDays = 1
}
