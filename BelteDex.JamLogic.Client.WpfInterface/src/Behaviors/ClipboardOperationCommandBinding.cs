using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors;

/// <summary>
/// Base class for clipboard operation bindings.
/// </summary>
public abstract class ClipboardOperationCommandBinding : RelayedCommandBinding
{
    /// <summary>
    /// Called on each execute with the binding's own CommandParameter, not the routed event's
    /// parameter.
    /// </summary>
    protected abstract ClipboardOperation GetOperation(object parameter);

    /// <summary>
    /// Initializes a new instance of the <see cref="ClipboardOperationCommandBinding"/> class.
    /// </summary>
    /// <param name="sourceCommand">The command handled by this binding.</param>
    protected ClipboardOperationCommandBinding(ICommand sourceCommand)
        : base(sourceCommand)
    {
    }

    /// <summary>
    /// Creates and returns a command binding.
    /// </summary>
    public override CommandBinding CreateBinding()
    {
        return new CommandBinding(SourceCommand,
            delegate(object target, ExecutedRoutedEventArgs args)
            {
                // The operation is stored before the relayed command runs, so the command can
                // already read it from the pseudo clipboard.
                PseudoClipboard.SetData(ClipboardOperation.Format, GetOperation(CommandParameter));
                Command.Execute(CommandParameter);
                args.Handled = true;
            },
            delegate(object target, CanExecuteRoutedEventArgs args)
            {
                args.CanExecute = Command.CanExecute(CommandParameter);
                // Handling only when executable lets the query continue up the tree, where another
                // binding may enable the command.
                args.Handled = args.CanExecute;
            });
    }
}
