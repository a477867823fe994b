/*
 * General sensor states numbered 0 to 6, with Ok as the unset value.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum SensorState {
    Ok = 0,
    Short = 1,
    Nc = 2,
    Deactivated = 3,
    BadValue = 4,
    FeedbackFail = 5,
    Fault = 6,
}
