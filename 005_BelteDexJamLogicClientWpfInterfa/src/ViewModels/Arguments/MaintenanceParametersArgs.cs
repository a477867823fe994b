namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog MaintenanceParameters
/// </summary>
public class MaintenanceParametersArgs : ViewModelArgs
{
}
