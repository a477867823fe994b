/*
 * Report kinds: Default 0 and Cat20 1.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ReportType
    {
        Default,
        Cat20
    }
}
