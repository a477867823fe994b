namespace BelteDex.JamLogic.Model.Constants
{
    /// <summary>
    /// Cross is 0, so the default pattern is Cross.
    /// </summary>
    public enum Pattern
    {
        Cross,
        T,
        TwoWay,
        Shuttle,
        One,
        // No layout: the intersection control draws no heads. Appended so stored numbers stay.
        Undefined
    }
}
