/*
 * Offers the available firmware strings and holds the selected one, also as a string.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;

public class UpdatePusherFirmwareArgs : ViewModelArgs
{
    public List<string> AvailableFirmwares { get; set; }

    public string SelectedFirmware { get; set; }
}
