/*
 * Position sources; Manual is 0, so the default is Manual, not None (3).
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum GpsSourceTypes
    {
        Manual,
        Device,
        Modem,
        None,
    }
}
