namespace BelteDex.Controls
{
    /// <summary>
    /// Kind of one segment of a date-time text (see DateTimeInfo.Type).
    /// </summary>
    public enum DateTimePart
    {
        Day,
        DayName,
        AmPmDesignator,
        Era,
        Hour12,
        Hour24,
        Millisecond,
        Minute,
        Month,
        MonthName,
        Other,
        Period,
        TimeZone,
        Second,
        Year
    }
}
