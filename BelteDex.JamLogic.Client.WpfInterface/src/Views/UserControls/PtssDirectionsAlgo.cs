using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;

/// <summary>
/// The directions the heads of an intersection may give at once. Each click cycles a head through
/// Forward, Left, Right and back to Undefined, skipping a direction that conflicts with a head
/// already given one: only opposite heads may run together, and neither may then turn left (it
/// would cross the other's traffic). A shuttle's two heads never run together; a single head
/// (Pattern.One) has nothing to conflict with.
/// </summary>
public class PtssDirectionsAlgo
{
    private static readonly Direction[] Cycle = { Direction.Undefined, Direction.Forward, Direction.Left, Direction.Right };
    private readonly Pattern _pattern;
    private readonly Direction[] _directions;

    public PtssDirectionsAlgo(Pattern pattern)
    {
        _pattern = pattern;
        _directions = new Direction[pattern switch
        {
            Pattern.Cross => 4,
            Pattern.T => 3,
            Pattern.TwoWay or Pattern.Shuttle => 2,
            Pattern.One => 1,
            _ => 0
        }];
    }

    public int NbPtss => _directions.Length;

    public void SetDirection(int index, Direction direction)
    {
        _directions[index] = direction;
    }

    /// <summary>
    /// Gives the head the next direction that conflicts with no other head and returns it;
    /// Undefined when the cycle ends (or the index is no head).
    /// </summary>
    public Direction CycleDirection(int index)
    {
        if (index < 0 || index >= NbPtss)
            return Direction.Undefined;

        var position = Array.IndexOf(Cycle, _directions[index]);
        for (var next = position + 1; next < Cycle.Length; next++)
        {
            if (Allowed(index, Cycle[next]))
            {
                _directions[index] = Cycle[next];
                return Cycle[next];
            }
        }

        _directions[index] = Direction.Undefined;
        return Direction.Undefined;
    }

    private bool Allowed(int index, Direction direction)
    {
        for (var other = 0; other < NbPtss; other++)
        {
            if (other == index || _directions[other] == Direction.Undefined)
                continue;
            if (_pattern == Pattern.Shuttle || !AreOpposite(index, other)
                || direction == Direction.Left || _directions[other] == Direction.Left)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Heads are numbered as IntersectionUserControl adds them: Cross South, West, North, East;
    /// T South, West, East; two-way West, East.
    /// </summary>
    private bool AreOpposite(int a, int b)
    {
        return _pattern switch
        {
            Pattern.Cross => Math.Abs(a - b) == 2,
            Pattern.T => a + b == 3,
            Pattern.TwoWay => true,
            _ => false
        };
    }
}
