using BelteDex.JamLogic.Model.Constants;
using ReactiveUI;

namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls;

/// <summary>
/// One signal head of an intersection drawing: where it stands, its number, the direction it
/// gives way to, and whether its lamps are drawn off.
/// </summary>
public class Ptss : ReactiveObject
{
    private Direction _direction;
    private bool _turnOffTheLight;

    public Ptss(Position position, int number)
    {
        Position = position;
        Number = number;
    }

    public Position Position { get; }

    public int Number { get; }

    public Direction Direction
    {
        get => _direction;
        set => this.RaiseAndSetIfChanged(ref _direction, value);
    }

    public bool TurnOffTheLight
    {
        get => _turnOffTheLight;
        set => this.RaiseAndSetIfChanged(ref _turnOffTheLight, value);
    }
}
