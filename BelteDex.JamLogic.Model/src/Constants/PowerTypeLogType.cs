/*
 * Power log series 0 to 3, Battery through Load, by position.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum PowerTypeLogType
    {
        Battery,
        Solar,
        Line,
        Load
    }
}
