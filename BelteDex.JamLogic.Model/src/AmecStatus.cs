/*
 * Holds atmospheric and road-surface readings for one input device as a model that protobuf-net
 * can serialize.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ProtoBuf;
using System.Net.Http;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// SkipConstructor means deserialization bypasses the constructor, and implicit field numbering
    /// follows member names, so renaming or adding public properties can change the wire layout.
    /// </summary>
    [ProtoContract(SkipConstructor = true, ImplicitFields = ImplicitFields.AllPublic)]
    public class AmecStatus : InputDeviceBase
    {
        public AmecStatus(): base()
        { }
        public WindStatistics WindStatistic { get; set; }
        /// <summary>
        /// Nullable, so a missing reading stays distinct from zero.
        /// </summary>
        public Single? AtmosphericPressure { get; set; }
        public TemperatureUnit AirTemperature { get; set; }

        public TemperatureUnit WetBulbTemperature { get; set; }

        public TemperatureUnit DewTemperature { get; set; }
        public Byte? RelativeHumidity { get; set; } //Percent as whole number
        public Single? Visibility { get; set; }
        public PrecipitationSituation PrecipSituation { get; set; }
        public UInt16? PrecipRate { get; set; }

        public List<PavementStatistics> PavementStatistics { get; set; }
        public List<SurfaceStatistics> SurfaceStatistics { get; set; }
        /// <summary>
        /// Subsurface readings reuse the SurfaceStatistics type.
        /// </summary>
        public List<SurfaceStatistics> SubSurfaceStatistics { get; set; }
    }
}
