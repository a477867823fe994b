/*
 * License kinds with explicit values listed out of order: AlertCommunicationLoss 1 follows
 * AlertLowBattery 2, and 8 and 9 are unnamed; Enum.GetValues returns them sorted by value.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum LicenseType
    {
        AutomateGetStatus = 0,
        AlertLowBattery = 2,
        AlertCommunicationLoss = 1,
        AlertGeoFence = 3,
        AlertLowSpeed = 4,
        AutomateActivateMsg = 5,
        AlertDefectivePixel = 6,
        AdvancedPushFeatures = 7,
        LicenseFree = 10
    }
}
