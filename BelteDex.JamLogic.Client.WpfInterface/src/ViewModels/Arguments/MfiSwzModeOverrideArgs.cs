namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog MfiSwzModeOverride
/// </summary>
public class MfiSwzModeOverrideArgs : ViewModelArgs
{
    /// <summary>
    /// True enables the MFI SWZ mode override, false disables it.
    /// </summary>
    public bool Enable { get; set; }
}
