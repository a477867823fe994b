/*
 * Wraps one TldPhase for the phase plan editor. The constructor requires it, and the public setter
 * allows replacing it later.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using BelteDex.JamLogic.Model.TLD;

/// <summary>
/// Parameter object for dialog PhasePlanEditor
/// </summary>
public class PhasePlanEditorPhaseArgs : ViewModelArgs
{
    public PhasePlanEditorPhaseArgs(TldPhase phase)
    {
        Phase = phase;
    }

    public TldPhase Phase { get; set; }
}
