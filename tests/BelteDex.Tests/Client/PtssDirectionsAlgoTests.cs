using BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;
using BelteDex.JamLogic.Model.Constants;
using Xunit;

namespace BelteDex.Tests.Client;

public class PtssDirectionsAlgoTests
{
    [Fact]
    public void CrossLetsOppositeHeadsRunForwardOnly()
    {
        var algo = new PtssDirectionsAlgo(Pattern.Cross);
        Assert.Equal(4, algo.NbPtss);
        Assert.Equal(Direction.Forward, algo.CycleDirection(0));
        // North (opposite of South) may go forward but not left; West conflicts with South.
        Assert.Equal(Direction.Forward, algo.CycleDirection(2));
        Assert.Equal(Direction.Right, algo.CycleDirection(2));
        Assert.Equal(Direction.Undefined, algo.CycleDirection(1));
        // Left for South is skipped while North runs, so the cycle goes on to Right, then ends.
        Assert.Equal(Direction.Right, algo.CycleDirection(0));
        Assert.Equal(Direction.Undefined, algo.CycleDirection(0));
        Assert.Equal(Direction.Undefined, algo.CycleDirection(-1));
    }

    [Fact]
    public void ShuttleNeverRunsBothHeadsButOneHeadCyclesFreely()
    {
        var shuttle = new PtssDirectionsAlgo(Pattern.Shuttle);
        shuttle.SetDirection(0, Direction.Forward);
        Assert.Equal(Direction.Undefined, shuttle.CycleDirection(1));

        var one = new PtssDirectionsAlgo(Pattern.One);
        Assert.Equal(Direction.Forward, one.CycleDirection(0));
        Assert.Equal(Direction.Left, one.CycleDirection(0));
    }
}
