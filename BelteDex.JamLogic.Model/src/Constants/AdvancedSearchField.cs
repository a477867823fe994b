/*
 * Search fields take the implicit numbers 0, 1 and 2, so reordering them renumbers them.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum AdvancedSearchField
{
    DeviceID,
    IpAddress,
    SerialNumberOrImei
}
