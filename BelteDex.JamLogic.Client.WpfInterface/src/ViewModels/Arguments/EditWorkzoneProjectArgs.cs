/*
 * Carries workzone project details plus a read-only flag. The start and end dates are nullable, so
 * either can be left unset. Comments and district are strings.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using Infrastructure;

/// <summary>
/// Parameter object for dialog EditWorkzoneProject
/// </summary>
public class EditWorkzoneProjectArgs : ViewModelArgs
{
    public bool IsReadOnly { get; set; }

    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string Comments { get; set; }
    public string District { get; set; }
}
