/*
 * Wraps the SecurityData given to the constructor, for the security manager dialog.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Security;

public class SecurityManagerArgs : ViewModelArgs
{
    public SecurityManagerArgs(SecurityData data)
    {
        SecurityData = data;
    }

    public SecurityData SecurityData { get; set; }
}
