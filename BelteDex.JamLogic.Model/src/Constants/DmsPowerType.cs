/*
 * Power supply kinds 0 to 10; the numbers differ from PowerSource, where AcLine is 4 rather than
 * 2, so a cast between the two changes the member.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum DmsPowerType
    {
        Undefined = 0,
        Other = 1,
        AcLine = 2,
        Generator = 3,
        Solar = 4,
        BatteryUps = 5,
        LedSupply = 6,
        LampSupply = 7,
        HeaterSupply = 8,
        FanSupply = 9,
        AcDehumidifierSupply = 10
    }
}
