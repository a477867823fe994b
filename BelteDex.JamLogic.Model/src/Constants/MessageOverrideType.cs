/*
 * Override kinds 0 to 3; Default is 0 and DefaultMessage is 3.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum MessageOverrideType
    {
        Default,
        SelfContained,
        Har,
        DefaultMessage
    }
}
