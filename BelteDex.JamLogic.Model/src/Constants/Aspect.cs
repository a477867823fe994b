/*
 * Signal aspects numbered from 1, so the default value 0 has no name.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum Aspect
{
    Red = 1,
    Yellow = 2,
    Green = 3,
    Left = 4,
    Forward = 5,
    Right = 6
}
