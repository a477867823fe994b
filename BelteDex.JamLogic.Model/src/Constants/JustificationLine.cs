namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// The NTCIP values start at 1; Default (unset) is 0.
    /// </summary>
    public enum JustificationLine
    {
        OtherJustifLine = 1,
        Left,
        Center,
        Right,
        Full,
        // Corner placements (bottom-left, top-left, top-right, bottom-right), after the NTCIP values.
        CORNER_BOTTOM_LEFT = 6,
        CORNER_TOP_LEFT = 7,
        CORNER_TOP_RIGHT = 8,
        CORNER_BOTTOM_RIGHT = 9,
        // The MULTI engine's "default / not set" value; the [jl] validation needs it below 1.
        Default = 0,
        Undefined = Default,
        DefaultOrForced = Default,
        NotInitialise = Default,
        // The MULTI engine's names; the L/R pairs are the field (live value) placements.
        Other = OtherJustifLine,
        Justified = Full,
        MiddleLine = Center,
        LmajRmaj = OtherJustifLine,
        RmajLmaj = Left,
        LminmajRmaj = Center,
        RminRmaj = Right,
        LminRmin = Full
    }
}
