namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System;
using Infrastructure;

/// <summary>
/// Parameter object for dialog EditTimeSpan
/// </summary>
public class EditTimeSpanArgs : ViewModelArgs
{
    /// <summary>
    /// Time defaults to null, so the dialog can open with no preset duration.
    /// </summary>
    public EditTimeSpanArgs(string title, string description, TimeSpan? time = null)
    {
        Title = title;
        Description = description;
        Time = time;
    }

    /// <summary>
    /// Title and Description are fixed after construction; only Time is writable from outside.
    /// </summary>
    public string Title { get; protected set; }

    /// <summary>
    /// Description
    /// </summary>
    public string Description { get; protected set; }

    /// <summary>
    /// Time to configure
    /// </summary>
    public TimeSpan? Time { get; set; }
}
