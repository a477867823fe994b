/*
 * Grip levels 0 to 2; NoWarning is 0 and therefore the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum GripWarning
    {
        NoWarning,
        GripWarning,
        GripAlarm
    }
}
