namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// Line starts at 4 to line up with PowerSource, and 1-3 are unused.
    /// </summary>
    public enum PowerType
    {
        Unknown,
        Line = 4,
        Generator,
        Solar,
        BatteryUps,
        Ips
    }
}
