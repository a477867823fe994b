/*
 * Each value equals its port number, so casting to int yields 5000, 8080 or 22.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum ModemPorts : int
    {
        Port5000 = 5000,
        Port8080 = 8080,
        PortSSH = 22,
    }
}
