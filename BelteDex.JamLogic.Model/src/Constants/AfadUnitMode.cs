/*
 * Unit roles numbered 0 to 3, with None at zero as the default value.
 */
namespace BelteDex.JamLogic.Model.Constants;
public enum AfadUnitMode
{
    None = 0,
    Primary = 1,
    Secondary = 2,
    Discovery = 3
}
