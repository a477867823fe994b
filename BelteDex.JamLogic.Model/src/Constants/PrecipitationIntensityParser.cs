/*
 * Maps a text value to a PrecipitationIntensity by trimming it, lowercasing it and matching the
 * whole string against a fixed set of words, so " Heavy " gives Heavy.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    using System;
    

    public class PrecipitationIntensityParser
    {
        public static PrecipitationIntensity Parse(string value)
        {
            switch (value.Trim().ToLower())
            {
                case "none":return PrecipitationIntensity.None;
                case "no data":return PrecipitationIntensity.NoData;
                case "reserved":return PrecipitationIntensity.Reserved;
                case "light":return PrecipitationIntensity.Light;
                case "moderate":return PrecipitationIntensity.Moderate;
                case "heavy":return PrecipitationIntensity.Heavy;
                case "initialized":return PrecipitationIntensity.Initialized;
                case "slight":return PrecipitationIntensity.Slight;
                case "other":return PrecipitationIntensity.Other;
                case "unknown":return PrecipitationIntensity.Unknown;
            }
            // Any text that matches no case, including an empty string, falls back to Unset. A
            // null value throws before the switch because Trim is called on it.
            return PrecipitationIntensity.Unset;
        }
    }
}
