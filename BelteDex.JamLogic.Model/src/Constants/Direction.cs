namespace BelteDex.JamLogic.Model.Constants;
/// <summary>
/// Bit flags. Undefined is zero.
/// </summary>
[Flags]
public enum Direction
{
	Undefined = 0,
    [PreserveEnum]Forward = 1,
    [PreserveEnum]Left = 2,
    [PreserveEnum]Right = 4,
    [PreserveEnum]Expire = 8,
    /// <summary>
    /// The high bit leaves room for combining with direction or message bits.
    /// </summary>
    [PreserveEnum]Custom = 0x8000	// custom can be or'ed with directions or messages
}
