/*
 * Passes an enterprise id and a device to the program scheduler manager. The only constructor
 * requires both, and both can be reassigned afterwards.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Containers;

/// <summary>
/// Parameter object for dialog ProgramSchedulerManager
/// </summary>
public class ProgramSchedulerManagerArgs : ViewModelArgs
{
    public ProgramSchedulerManagerArgs(int enterpriseId, Device device)
    {
        EnterpriseId = enterpriseId;
        Device = device;
    }

    public int EnterpriseId { get; set; }

    public Device Device { get; set; }
}
