/*
 * Option flags that combine with OR; the values start at 2, so bit value 1 has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;
[Flags]
public enum AfadOptions
{
    Nothing = 0,
    Regulator = 2,
    Lamp1 = 4,
    Lamp2 = 8
}
