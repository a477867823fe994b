/*
 * Two power source kinds, Device 0 and Modem 1; Device is the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PowerSourceType
    {
        Device,
        Modem,
    }
}
