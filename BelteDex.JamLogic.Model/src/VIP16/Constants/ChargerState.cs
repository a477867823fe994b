/*
 * Charger states numbered 0 to 3, with NotAvailable set apart at 15.
 */
namespace BelteDex.JamLogic.Model.VIP16.Constants;
public enum ChargerState {
    NightMode = 0,
    FloatStandby = 1,
    CcCharging = 2,
    CvCharging = 3,
    NotAvailable = 15, // 0x0000000F
}
