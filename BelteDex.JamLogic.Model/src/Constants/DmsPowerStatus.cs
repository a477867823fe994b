/*
 * Power supply status: 0 unset, 1 other, 2 no error, and 3 to 5 for fault kinds.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsPowerStatus
    {
        Undefined = 0,
        Other = 1,
        NoError = 2,
        PowerFail = 3,
        VoltageOutOfSpec = 4,
        CurrentOutOfSpec = 5
    }
}
