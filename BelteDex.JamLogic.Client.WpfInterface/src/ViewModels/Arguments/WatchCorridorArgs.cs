/*
 * Wraps the corridor device to watch. The constructor supplies it, and the public setter can
 * replace it.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog WatchCorridorr
/// </summary>
public class WatchCorridorArgs : ViewModelArgs
{
    public WatchCorridorArgs(CorridorDevice corridor)
    {
        Corridor = corridor;
    }

    public CorridorDevice Corridor { get; set; }
}
