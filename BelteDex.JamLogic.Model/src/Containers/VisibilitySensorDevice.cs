/*
 * Sealed CommDevice that reports VisibilitySensor as its container type and holds a reading time
 * and a visibility distance. Each setter calls OnPropertyChanged only when the new value differs.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public sealed class VisibilitySensorDevice : CommDevice
    {
        public VisibilitySensorDevice() : base() { }

        [ProtoIgnore]
        public override ContainerType Type
        {
            get
            {
                return ContainerType.VisibilitySensor;
            }
        }

        private DateTime _timestamp;
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                // DateTime.Equals compares ticks only, so a value that differs from the stored one
                // solely in Kind is treated as unchanged.
                if (DateTime.Equals(_timestamp, value)) return;
                _timestamp = value;
                OnPropertyChanged(JamProperty.Timestamp);
            }
        }

        /// <summary>
        /// Starts as a new DistanceUnit rather than null. The setter compares with object Equals,
        /// which uses DistanceUnit's own equality if it defines one.
        /// </summary>
        private DistanceUnit _visibility = new();
        public DistanceUnit Visibility
        {
            get { return _visibility; }
            set
            {
                if (Equals(_visibility, value)) return;
                _visibility = value;
                OnPropertyChanged(JamProperty.Visibility);
            }
        }
    }
}
