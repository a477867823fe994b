/*
 * Polling modes Config 1 and Maintenance 2; 0 names no member.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PollingMode
    {
        Config = 1,
        Maintenance
    }
}
