/*
 * Binds the standard Paste command to a bound command that takes PasteCommandArgs. The execute and
 * can-execute handlers both first refresh the binding's data context from the element raising the
 * command, then read the pseudo-clipboard. The payload is ClipboardOperation.Data, the destination
 * is CommandParameter, and the cut flag is whether the stored operation is a CutOperation.
 */
using System.Windows.Input;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class PasteRelayedCommandBinding : RelayedCommandBinding
    {
        public PasteRelayedCommandBinding() : base(ApplicationCommands.Paste)
        {
        }

        public override CommandBinding CreateBinding()
        {
            return new CommandBinding(SourceCommand,
                                        (t, u) => {
                                                            SetDataContext(t);

                                                            // Nothing runs when the pseudo-clipboard holds no
                                                            // data under the operation format or no command is
                                                            // bound, yet the event is still marked handled.
                                                            if (PseudoClipboard.ContainsData(ClipboardOperation.Format) && Command != null)
                                                            {
                                                                var operation = PseudoClipboard.GetData(ClipboardOperation.Format) as ClipboardOperation;
                                                                Command.Execute(new PasteCommandArgs(ClipboardOperation.Data, CommandParameter, operation is CutOperation));
                                                                // Only a cut calls PseudoClipboard.Reset after
                                                                // executing, and other operations leave the
                                                                // pseudo-clipboard as it was here.
                                                                if (operation is CutOperation)
                                                                    PseudoClipboard.Reset();
                                                            }

                                                            u.Handled = true;

                                                        },
                                        (t, u) => {
                                                            SetDataContext(t);

                                                            u.CanExecute = PseudoClipboard.ContainsData(ClipboardOperation.Format) &&
                                                                                Command != null &&
                                                                                Command.CanExecute(new PasteCommandArgs(ClipboardOperation.Data, CommandParameter, (PseudoClipboard.GetData(ClipboardOperation.Format) is CutOperation)));
                                                            // Handled mirrors CanExecute, so a refusal lets the
                                                            // routed query go on to other bindings.
                                                            u.Handled = u.CanExecute;

                                                        });
        }
    }
}
