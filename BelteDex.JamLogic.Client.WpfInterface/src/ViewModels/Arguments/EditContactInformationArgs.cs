/*
 * Carries contact details (phone, contact, company and email) as strings, plus a flag that marks
 * them read-only.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

/// <summary>
/// Parameter object for dialog EditContactInformation
/// </summary>
public class EditContactInformationArgs : ViewModelArgs
{
    public bool IsReadOnly { get; set; }

    public string Phone { get; set; }

    public string Contact { get; set; }

    public string Company { get; set; }

    public string Email { get; set; }
}
