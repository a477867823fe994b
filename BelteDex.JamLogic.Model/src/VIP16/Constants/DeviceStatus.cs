/*
 * Device status: Ok at 0 or Timeout at 1.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum DeviceStatus {
    Ok = 0,
    Timeout = 1
}
