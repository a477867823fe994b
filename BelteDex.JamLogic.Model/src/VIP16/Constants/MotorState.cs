/*
 * Motor position and motion states, from Unknown at 0 up to 4.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum MotorState {
    Unknown = 0,
    Downing = 1,
    Down = 2,
    Uping = 3,
    Up = 4,
}
