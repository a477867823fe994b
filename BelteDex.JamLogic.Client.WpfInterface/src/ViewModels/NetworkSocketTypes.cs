/*
 * Lists TCP and UDP socket kinds, with serial and server variants.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels
{
    public enum NetworkSocketTypes
    {
        Tcp,
        Udp,
        TcpSerial,
        UdpSerial,
        TcpServer,
        TcpSerialServer,
    }
}
