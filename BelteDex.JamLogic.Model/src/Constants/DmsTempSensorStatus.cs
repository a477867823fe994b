/*
 * Temperature sensor state: 0 unset, 1 other, 2 no error, 3 failure.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsTempSensorStatus
    {
        Undefined = 0,
        Other = 1,
        NoError = 2,
        Fail = 3
    }
}
