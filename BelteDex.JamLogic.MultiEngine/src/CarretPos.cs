/*
 * Holds a caret position as X and Y coordinates plus a height, all three settable after
 * construction.
 */
namespace BelteDex.JamLogic.MultiEngine;

public class CarretPos
{
    public CarretPos(int x, int y, int height)
    {
        X = x;
        Y = y;
        Height = height;
    }

    public int X { get; set; }
    public int Y { get; set; }
    public int Height { get; set; }
}
