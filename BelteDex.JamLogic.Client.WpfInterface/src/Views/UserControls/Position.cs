namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    /// <summary>
    /// Position in which the static filler should be located.
    /// </summary>
    public enum Position
    {
        /// <summary>
        /// Filler positioned below flags (most common).
        /// </summary>
        South,

        /// <summary>
        /// Filler positioned to the right of flags (rare).
        /// </summary>
        West,

        /// <summary>
        /// Filler positioned above flags (very rare).
        /// </summary>
        North,

        /// <summary>
        /// Filler positioned to the left of flags (rare).
        /// </summary>
        East
    }
}
