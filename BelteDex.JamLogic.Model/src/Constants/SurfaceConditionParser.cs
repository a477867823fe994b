/*
 * Converts a text value to a SurfaceCondition: it trims and lowercases the input and compares the
 * whole string with each case, so "Snow/Ice Warning" becomes SnowIceWarning. Some conditions have
 * related keys that lead to different members, such as "chemical wet" for ChemicalWet and
 * "chemicallywet" for ChemicallyWet, or "snow/ice watch" next to the separate "ice watch" and
 * "snow watch" keys. Text with no matching key returns Unset, and a null value throws at Trim.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    using System;
    

    public class SurfaceConditionParser
    {
        public static SurfaceCondition Parse(string value)
        {
            switch (value.Trim().ToLower())
            {
                case "com init": return SurfaceCondition.ComInit;
                case "com fail": return SurfaceCondition.ComFail;
                case "no report": return SurfaceCondition.NoReport;
                case "dry": return SurfaceCondition.Dry;
                case "wet": return SurfaceCondition.Wet;
                case "snow/ice watch": return SurfaceCondition.SnowIceWatch;
                case "chemical wet": return SurfaceCondition.ChemicalWet;
                case "slush": return SurfaceCondition.Slush;
                case "snow/ice warning": return SurfaceCondition.SnowIceWarning;
                case "damp": return SurfaceCondition.Damp;
                case "frost": return SurfaceCondition.Frost;
                case "wet below freezing": return SurfaceCondition.WetBelowFreezing;
                case "wet above freezing": return SurfaceCondition.WetAboveFreezing;
                case "other": return SurfaceCondition.Other;
                case "error": return SurfaceCondition.Error;
                case "trace moisture": return SurfaceCondition.TraceMoisture;
                case "chemicallywet": return SurfaceCondition.ChemicallyWet;
                case "ice warning": return SurfaceCondition.IceWarning;
                case "ice watch": return SurfaceCondition.IceWatch;
                case "snow warning": return SurfaceCondition.SnowWarning;
                case "snow watch": return SurfaceCondition.SnowWatch;
                case "absoption": return SurfaceCondition.Absorption;
                case "dew": return SurfaceCondition.Dew;
                case "absorption at dewpoint": return SurfaceCondition.AbsorptionAtDewpoint;
            }

            // Unset keeps unrecognised text apart from the Other and Error conditions, which need
            // the words "other" and "error".
            return SurfaceCondition.Unset;
        }
    }
}
