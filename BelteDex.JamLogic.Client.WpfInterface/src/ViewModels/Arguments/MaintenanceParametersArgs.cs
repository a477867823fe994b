namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog MaintenanceParameters
/// </summary>
public class MaintenanceParametersArgs : ViewModelArgs
{
    /// <summary>
    /// The device the maintenance tests run on.
    /// </summary>
    public Device Device { get; set; }
}
