/*
 * Module kinds 0 to 3; Undefined is 0 and the default.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ModuleType
    {
        Undefined,
        Other,
        Hardware,
        Software
    }
}
