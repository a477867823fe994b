/*
 * Picks whether a duration is expressed in minutes or seconds.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum MinutesSeconds
    {
        Minutes,
        Seconds,
    }
}
