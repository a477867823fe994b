/*
 * Recurrence periods 0 to 3 from Daily to Yearly; Daily is the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PeriodicityMode
    {
        Daily,
        Weekly,
        Monthly,
        Yearly
    }
}
