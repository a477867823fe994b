/*
 * Holds default settings for push devices and builds GPS tolerance defaults whose unit depends on
 * the current culture. The two methods pick the feet figure or the metre figure by asking
 * DistanceUnit whether CultureInfo.CurrentCulture uses imperial units, so the result can differ
 * between threads or machines with different cultures. The constants are copied into calling
 * assemblies at compile time, so changing one needs those callers rebuilt.
 */
using System;
using System.Globalization;
using BelteDex.JamLogic.Model.ETC;

namespace BelteDex.JamLogic.Model.Constants
{
    using JamLogic.Model.Containers;

    public static class PushDeviceConstants
    {
        public const ushort DefaultHbFrequency = 15;
        public const ushort DefaultHbFrequencyMfi = 5;
        public const ushort DefaultSamplingPeriod = 1; // 1 Second
        public const byte DefaultBearingTolerence = 15; // 15 Degrees
        public const ushort DefaultMobileWzGpsSampling = 60; // 1 Minutes
        public const ushort DefaultGpsTolerenceMetre = 30; // 30 meters
        public const ushort DefaultGpsTolerenceFeet = 100;  // 100 feet
        public const ushort DefaultMobileWzGpsTolerenceMetre = 150; // 150 meters
        public const ushort DefaultMobileWzGpsTolerenceFeet = 500;  // 500 feet
        /// <summary>
        /// 100 feet where DistanceUnit uses imperial units for the current culture, else 30 metres.
        /// </summary>
        public static DistanceUnit GetDefaultGpsTolerence()
        {
            return DistanceUnit.UsesImperialUnits(CultureInfo.CurrentCulture)
                ? new DistanceUnit { Feet = DefaultGpsTolerenceFeet }
                : new DistanceUnit { Metres = DefaultGpsTolerenceMetre };
        }
        /// <summary>
        /// Makes the same culture-based choice as GetDefaultGpsTolerence but with the MobileWz
        /// figures: 500 feet under imperial units, otherwise 150 metres.
        /// </summary>
        public static DistanceUnit GetDefaultMobileWzGpsTolerence()
        {
            return DistanceUnit.UsesImperialUnits(CultureInfo.CurrentCulture)
                ? new DistanceUnit { Feet = DefaultMobileWzGpsTolerenceFeet }
                : new DistanceUnit { Metres = DefaultMobileWzGpsTolerenceMetre };
        }
    }
}
