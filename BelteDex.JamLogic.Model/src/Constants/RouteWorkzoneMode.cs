/*
 * Work zone source modes 0 to 3; Devices is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum RouteWorkzoneMode
    {
        Devices,
        Manual,
        ExternalWzdx,
        DevicesDirect
    }
}
