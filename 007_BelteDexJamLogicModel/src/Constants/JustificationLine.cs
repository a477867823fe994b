namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// Starts at 1, so Default is 6 and 0 matches nothing.
    /// </summary>
    public enum JustificationLine
    {
        OtherJustifLine = 1,
        Left,
        Center,
        Right,
        Full,
        Default
    }
}
