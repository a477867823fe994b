/*
 * Parameter object for choosing an enterprise: a prompt message, enterprises to leave out, the
 * chosen enterprise, and the AddTrustedEnterprises flag.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Model.Security;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;

public class ChooseEnterpriseArgs : ViewModelArgs
{
    public ChooseEnterpriseArgs()
    {
        // Except starts as an empty list rather than null, so callers can add exclusions without
        // creating the list first.
        Except = new List<Enterprise>();
    }

    public string Message { get; set; }

    public List<Enterprise> Except { get; set; }

    public Enterprise SelectedEnterprise { get; set; }

    public bool AddTrustedEnterprises { get; set; }
}
