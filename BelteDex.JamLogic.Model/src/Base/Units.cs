using System;
using System.Globalization;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// A position in decimal degrees (WGS84).
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class GpsPosition
    {
        [ProtoMember(1)]
        public double Latitude { get; set; }

        [ProtoMember(2)]
        public double Longitude { get; set; }
    }

    /// <summary>
    /// A speed, stored in km/h; null means no reading. Two speeds are equal when their km/h are.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class SpeedUnit
    {
        [ProtoMember(1)]
        public float? Kmh { get; set; }

        public override bool Equals(object obj) => obj is SpeedUnit other && Nullable.Equals(Kmh, other.Kmh);

        public override int GetHashCode() => Kmh.GetHashCode();
    }

    /// <summary>
    /// A distance, stored in metres; the other units are views of the same value. ValueBig/UnitBig
    /// (km or mi) and ValueSmall (m or ft) follow the current culture: miles and feet where the
    /// region is not metric, and in Great Britain, as the road signs there are.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class DistanceUnit
    {
        private const float MetresPerFoot = 0.3048f;
        private const float MetresPerMile = 1609.344f;

        [ProtoMember(1)]
        public float? Metres { get; set; }

        [ProtoIgnore]
        public float? Feet
        {
            get => Metres / MetresPerFoot;
            set => Metres = value * MetresPerFoot;
        }

        [ProtoIgnore]
        public float? Kilometers
        {
            get => Metres / 1000f;
            set => Metres = value * 1000f;
        }

        [ProtoIgnore]
        public double? ValueBig => UsesImperialUnits(CultureInfo.CurrentCulture) ? Metres / (double)MetresPerMile : Metres / 1000d;

        [ProtoIgnore]
        public string UnitBig => UsesImperialUnits(CultureInfo.CurrentCulture) ? "mi" : "km";

        [ProtoIgnore]
        public double? ValueSmall => UsesImperialUnits(CultureInfo.CurrentCulture) ? Feet : Metres;

        public override bool Equals(object obj) => obj is DistanceUnit other && Nullable.Equals(Metres, other.Metres);

        public override int GetHashCode() => Metres.GetHashCode();

        /// <summary>
        /// Feet, miles and mph are used for "en" and for regions that are not metric, and also for
        /// GB; the invariant culture and other languages use metric units.
        /// </summary>
        internal static bool UsesImperialUnits(CultureInfo culture)
        {
            if (string.IsNullOrEmpty(culture.Name))
                return false;
            if (culture.IsNeutralCulture)
                return culture.Name.ToLower() == "en";
            var region = new RegionInfo(culture.Name);
            return !region.IsMetric || region.Name == "GB";
        }
    }

    /// <summary>
    /// A temperature in degrees Celsius; null means no reading.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class TemperatureUnit
    {
        [ProtoMember(1)]
        public float? Celsius { get; set; }

        /// <summary>
        /// The temperature in the unit shown to the user: degrees Fahrenheit where the current
        /// region is not metric, else Celsius.
        /// </summary>
        [ProtoIgnore]
        public double? Value
        {
            get => RegionInfo.CurrentRegion.IsMetric ? Celsius : Celsius * 9d / 5d + 32d;
            set => Celsius = (float?)(RegionInfo.CurrentRegion.IsMetric ? value : (value - 32d) * 5d / 9d);
        }

        /// <summary>
        /// The temperature as shown in reports, e.g. "21 °C"; N/A when there is no reading.
        /// </summary>
        public override string ToString() => Celsius.HasValue ? string.Format(CultureInfo.CurrentCulture, "{0} °C", Celsius.Value) : "N/A";
    }

    /// <summary>
    /// A reading of one power source: volts and amperes, null when not reported.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class PowerUnit
    {
        [ProtoMember(1)]
        public PowerTypeLogType Type { get; set; }

        [ProtoMember(2)]
        public float? Voltage { get; set; }

        [ProtoMember(3)]
        public float? Current { get; set; }

        /// <summary>
        /// The voltage as shown to the user ("12.6 V"); empty when not reported.
        /// </summary>
        public string VoltageString => Voltage.HasValue ? string.Format(CultureInfo.CurrentCulture, "{0:0.0} V", Voltage.Value) : string.Empty;

        /// <summary>
        /// The current as shown to the user ("1.25 A"); empty when not reported.
        /// </summary>
        public string CurrentString => Current.HasValue ? string.Format(CultureInfo.CurrentCulture, "{0:0.00} A", Current.Value) : string.Empty;
    }
}
