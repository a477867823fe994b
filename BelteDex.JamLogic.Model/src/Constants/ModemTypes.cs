/*
 * A second modem list, 0 to 5, numbered differently from ModemType, so a cast between them changes
 * the member.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ModemTypes
    {
        Unset = 0,
        Digi,
        SierraWireless,
        Cypress,
        BelteDex,
        Microhard,
    }
}
