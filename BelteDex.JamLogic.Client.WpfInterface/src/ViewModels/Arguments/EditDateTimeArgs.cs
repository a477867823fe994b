namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using Infrastructure;

/// <summary>
/// Parameter object for dialog EditDateTime
/// </summary>
public class EditDateTimeArgs : ViewModelArgs
{
    /// <summary>
    /// Date defaults to null, so the dialog can open with no preset value.
    /// </summary>
    public EditDateTimeArgs(string title, string description, DateTime? date = null)
    {
        Title = title;
        Description = description;
        Date = date;
    }

    /// <summary>
    /// Title and Description are fixed after construction; only Date is writable from outside.
    /// </summary>
    public string Title { get; protected set; }

    /// <summary>
    /// Description
    /// </summary>
    public string Description { get; protected set; }

    /// <summary>
    /// Time to configure
    /// </summary>
    public DateTime? Date { get; set; }
}
