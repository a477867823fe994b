/*
 * The source that started an action, numbered 0 to 7 with no gap; Other, at zero, is the default
 * value.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum ActivationType
{
    [PreserveEnum] Other = 0,
    [PreserveEnum] User = 1,
    [PreserveEnum] Automation = 2,
    [PreserveEnum] Override = 3,
    [PreserveEnum] Local = 4,
    [PreserveEnum] NtcipEvent = 5,
    [PreserveEnum] Schedule = 6,
    [PreserveEnum] ExternalApi = 7
}
