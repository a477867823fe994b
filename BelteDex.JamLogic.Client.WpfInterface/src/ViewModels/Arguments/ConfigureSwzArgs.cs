namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog ConfigureSwz
/// </summary>
public class ConfigureSwzArgs : ViewModelArgs
{
    /// <summary>
    /// Folder and workflow for the SWZ configuration dialog; neither is set by a constructor.
    /// </summary>
    public SwzFolder Folder { get; set; }
    public PythonWorkflow Workflow { get; set; }
}
