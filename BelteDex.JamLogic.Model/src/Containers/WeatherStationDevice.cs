/*
 * Models a weather station as a CommDevice carrying a timestamp, wind readings, water-layer
 * thickness and visibility, with all its public members serialized by protobuf-net. Each property
 * stores through the inherited SetProperty with its ModelProperty key, and Type reports
 * ContainerType.WeatherStation without being serialized.
 */
using System;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    #region Usings

    using System;
    using System.ComponentModel;
    using Constants;
    using JamLogic.Model;
    using JamLogic.Model.Utility;
    using Newtonsoft.Json;
    using ProtoBuf;

    #endregion

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class WeatherStationDevice : CommDevice
    {
        #region fields

        /// <summary>
        /// Timestamp holds default(DateTime), which is DateTime.MinValue, until it is set.
        /// </summary>
        private DateTime _timestamp;

        public DateTime Timestamp
        {
            get => _timestamp;
            set => SetProperty(ref _timestamp, value, ModelProperty.Timestamp);
        }

        /// <summary>
        /// WindDirection is a nullable ushort, so null remains distinct from a direction of 0.
        /// </summary>
        private System.Nullable<ushort> _windDirection;

        public System.Nullable<ushort> WindDirection
        {
            get => _windDirection;
            set => SetProperty(ref _windDirection, value, ModelProperty.WindDirection);
        }

        /// <summary>
        /// The unit-valued readings start as new SpeedUnit and DistanceUnit instances, so they are
        /// non-null before the first assignment.
        /// </summary>
        private SpeedUnit _windSpeed = new SpeedUnit();

        public SpeedUnit WindSpeed
        {
            get => _windSpeed;
            set => SetProperty(ref _windSpeed, value, ModelProperty.WindSpeed);
        }


        private SpeedUnit _windGust = new SpeedUnit();
        [Browsable(false)]
        public SpeedUnit WindGust
        {
            get => _windGust;
            set => SetProperty(ref _windGust, value, ModelProperty.WindGust);
        }


        /// <summary>
        /// The backing field name differs from the property name WaterLayerThickness, but the
        /// ModelProperty key follows the property.
        /// </summary>
        private DistanceUnit _waterLayer = new DistanceUnit();

        public DistanceUnit WaterLayerThickness
        {
            get => _waterLayer;
            set => SetProperty(ref _waterLayer, value, ModelProperty.WaterLayerThickness);
        }


        private DistanceUnit _visibility = new DistanceUnit();

        public DistanceUnit Visibility
        {
            get => _visibility;
            set => SetProperty(ref _visibility, value, ModelProperty.Visibility);
        }


        #endregion

        #region Ctor

        public WeatherStationDevice() {}

        #endregion

        #region Properties

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.WeatherStation;


        #endregion
    }
}
