namespace BelteDex.JamLogic.Client.WpfInterface.TMG;

using System.Collections.Generic;
using BelteDex.JamLogic.Model.Containers;

/// <summary>
/// Messages, graphics and schedule of a sign; the message sequences may be lazy.
/// </summary>
public class DataProfile
{
    /// <summary>
    /// Permanent messages
    /// </summary>
    public IEnumerable<Message> PermanentMessages { get; set; }

    /// <summary>
    /// Changeable messages
    /// </summary>
    public IEnumerable<Message> ChangeableMessages { get; set; }

    /// <summary>
    /// Graphics
    /// </summary>
    public IEnumerable<Graphic> Graphics { get; set; }

    /// <summary>
    /// Schedule
    /// </summary>
    public VmsSchedule Schedule { get; set; }
}
