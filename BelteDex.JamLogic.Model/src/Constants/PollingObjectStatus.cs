/*
 * Polling results 0 to 2; Unknown is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PollingObjectStatus
    {
        Unknown,
        Ok,
        Error,
    }
}
