/*
 * Kind of USB logger log. Unknown is 0, so it is the value of an unset field.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum UsbLoggerLogType {
    Unknown = 0,
    Houston = 1
}
