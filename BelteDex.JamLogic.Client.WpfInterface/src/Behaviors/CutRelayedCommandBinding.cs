/*
 * Binds the standard Cut command through ClipboardOperationCommandBinding, and each request wraps
 * the command parameter in a new CutOperation.
 */
using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class CutRelayedCommandBinding : ClipboardOperationCommandBinding
    {
		public CutRelayedCommandBinding()
            : base(ApplicationCommands.Cut)
        {}

        protected override ClipboardOperation GetOperation(object parameter)
        {
            return new CutOperation(parameter);
        }
    }
}
