/*
 * Holds one flag, BackgroundConnection, which the empty constructor leaves false.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

public class ServiceHealthStatusArgs : ViewModelArgs
{
    public ServiceHealthStatusArgs()
    {
    }

    public bool BackgroundConnection { get; set; }
}
