using System;

namespace BelteDex.Controls
{
    /// <summary>
    /// Answer of a QuestionWindow. Yes, No and Cancel are the buttons; All is added when the "All"
    /// box was ticked. None is what a window closed without a button returns.
    /// </summary>
    [Flags]
    public enum QuestionWindowResult
    {
        None = 0,
        Yes = 1,
        No = 2,
        Cancel = 4,
        All = 8
    }
}
