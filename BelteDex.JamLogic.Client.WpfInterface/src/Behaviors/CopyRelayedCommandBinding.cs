using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors;

/// <summary>
/// Command binding factory for Copy command which cooperates with the PseudoClipboard.
/// </summary>
public class CopyRelayedCommandBinding : ClipboardOperationCommandBinding
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CopyRelayedCommandBinding"/> class.
    /// </summary>
    public CopyRelayedCommandBinding() : base(ApplicationCommands.Copy)
    {
    }

    /// <summary>
    /// Wraps the parameter so a paste handler can tell a copy from a cut by type.
    /// </summary>
    protected override ClipboardOperation GetOperation(object parameter)
    {
        return new CopyOperation(parameter);
    }
}
