/*
 * Wraps one TldPhasePlan for the phase plan editor. The constructor requires it, and the public
 * setter allows replacing it later.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Parameter object for dialog PhasePlanEditor
/// </summary>
public class PhasePlanEditorPhasePlanArgs : ViewModelArgs
{
    public PhasePlanEditorPhasePlanArgs(TldPhasePlan phaseplan)
    {
        Phaseplan = phaseplan;
    }

    public TldPhasePlan Phaseplan { get; set; }
}
