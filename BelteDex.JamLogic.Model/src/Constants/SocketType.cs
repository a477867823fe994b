/*
 * Transport kinds: Tcp 0, the default, and Udp 1.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum SocketType
    {
        Tcp,
        Udp
    }
}
