using System;

namespace BelteDex.Utilities
{
    public static class Time
    {
        /// <summary>
        /// The time zone with this id, a Windows or an IANA name (e.g. "Eastern Standard Time" or
        /// "America/Toronto"). Throws TimeZoneNotFoundException for an unknown id.
        /// </summary>
        public static TimeZoneInfo CreateTimeZoneInfo(string timeZoneId)
        {
            return TimeZoneInfo.FindSystemTimeZoneById(timeZoneId);
        }
    }
}
