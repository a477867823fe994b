/*
 * Corridor-type container model holding a geofence byte blob, a devices string and a timestamped
 * incident list, each exposed through a setter that raises a property-changed notification only
 * when the value differs. Protobuf serializes the public members, while the constant Type is
 * excluded since the class fixes it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class CorridorDevice : Device
    {
        private byte[] _geoFence;
        private string _devices;
        private Pair<DateTime, List<IncidentLog>> _incidents;

        public CorridorDevice() { }

        [ProtoIgnore]
        public override ContainerType Type
        {
            get { return ContainerType.Corridor; }
        }

        [System.ComponentModel.Browsable(false)]
        public byte[] GeoFence
        {
            get { return _geoFence; }
            set
            {
                // Arrays compare by reference here, so assigning a new array with identical bytes
                // still counts as a change and notifies.
                if (Equals(_geoFence, value))
                    return;
                _geoFence = value;
                OnPropertyChanged(PropertyNames.GeoFence);
            }
        }

        public string Devices
        {
            get { return _devices; }
            set
            {
                // Ordinal comparison, so a difference only in letter case still counts as a
                // change.
                if (string.Equals(_devices, value, StringComparison.Ordinal))
                    return;
                _devices = value;
                OnPropertyChanged(PropertyNames.Devices);
            }
        }

        public Pair<DateTime, List<IncidentLog>> Incidents
        {
            get { return _incidents; }
            set
            {
                if (Equals(_incidents, value))
                    return;
                _incidents = value;
                OnPropertyChanged(PropertyNames.Incidents);
            }
        }
    }
}
