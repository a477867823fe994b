namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// Starts at 1, so Default is 5 and 0 matches nothing.
    /// </summary>
    public enum JustificationPage
    {
        OtherJustifPage = 1,
        Top,
        Middle,
        Bottom,
        Default,
        // The MULTI engine's names; CenterLines, NewLine and JustLine are ISign layouts.
        Undefined = Default,
        Other = OtherJustifPage,
        Center = Middle,
        CenterLines = 6,
        NewLine = 7,
        JustLine = 8,
        Full = 9,
    }
}
