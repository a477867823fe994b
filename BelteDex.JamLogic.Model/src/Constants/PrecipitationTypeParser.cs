/*
 * Turns a text value into a PrecipitationType the same way the intensity parser does: the input is
 * trimmed and lowercased, then matched whole against the cases below, so "Freezing Rain" maps to
 * FreezingRain. Unmatched text yields Unset, and a null value throws at the Trim call.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    using System;
    

    public class PrecipitationTypeParser
    {
        public static PrecipitationType Parse(string value)
        {
            // Multi-word keys such as "light freezing" need exactly one inner space. "light
            // freezing" with two spaces falls through to Unset.
            switch (value.Trim().ToLower())
            {
                case "none": return PrecipitationType.None;
                case "no data": return PrecipitationType.NoData;
                case "yes": return PrecipitationType.Yes;
                case "rain": return PrecipitationType.Rain;
                case "snow": return PrecipitationType.Snow;
                case "mixed": return PrecipitationType.Mixed;
                case "upper": return PrecipitationType.Upper;
                case "lower": return PrecipitationType.Lower;
                case "both": return PrecipitationType.Both;
                case "light": return PrecipitationType.Light;
                // "light" and "light freezing" are separate keys because the whole string is
                // compared, not a prefix.
                case "light freezing": return PrecipitationType.LightFreezing;
                case "freezing rain": return PrecipitationType.FreezingRain;
                case "sleet": return PrecipitationType.Sleet;
                case "hail": return PrecipitationType.Hail;
                case "len dirty": return PrecipitationType.LenDirty;
                case "no com": return PrecipitationType.NoCom;
                case "fault": return PrecipitationType.Fault;
                case "initialized": return PrecipitationType.Initialized;
                case "other": return PrecipitationType.Other;
                case "unidentified": return PrecipitationType.Unidentified;
                case "frozen": return PrecipitationType.Frozen;
            }
            // Unset is kept apart from None and NoData, which come only from the words "none" and
            // "no data".
            return PrecipitationType.Unset;
        }
    }
}
