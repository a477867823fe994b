/*
 * Holds the SasTypes value exchanged with the SAS type selector dialog.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;
using Model.Constants;

public class SasTypeSelectorArgs : ViewModelArgs
{
    public SasTypes Type { get; set; }
}
