/*
 * Modem kinds: None 0 and the next member 1, the rest 10 to 17, leaving 2 to 9 unnamed.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum ModemType
    {
        None,
        BelteDex,
        Rci5000 = 10,
        Rci8080,
        RciVpn5000,
        RciVpn8080,
        Cypress,
        SierraWireless,
        Microhard,
        DigiSSH
    }
}
