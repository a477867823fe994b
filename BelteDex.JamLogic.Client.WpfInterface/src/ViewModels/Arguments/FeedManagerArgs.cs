namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using System.Collections.Generic;
using Infrastructure;
using Model;

/// <summary>
/// Parameter object for dialog FeedManager
/// </summary>
public class FeedManagerArgs : ViewModelArgs
{
    /// <summary>
    /// Work-zone feeds passed to and edited by the feed manager.
    /// </summary>
    public List<WorkzoneFeed> Feeds { get; set; }
}
