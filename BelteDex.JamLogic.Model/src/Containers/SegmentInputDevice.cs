/*
 * Represents a road segment input with a length, travel-time figures, route options, traffic
 * measurements and an encoded GPS track. Every property follows the same pattern: skip equal
 * values, otherwise store the value and raise its ContainerProperty change. The track is kept as a
 * byte array in GpsData. GetGpsDataPoint and SetGpsDataPoint convert between that array and a list
 * of positions through GpsListPointHelper, so callers work with positions while only the bytes are
 * stored and serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// AllFields serializes the private fields, including the GPS byte array, rather than the
    /// properties, so renaming a field can change the serialized layout.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class SegmentInputDevice : InputDevice, IRoute
    {
        /// <summary>
        /// Length starts at zero kilometers rather than null.
        /// </summary>
        private DistanceUnit ctn = new DistanceUnit { Kilometers = 0 };

        public SegmentInputDevice()
        {
            // Options is assigned through its setter, and the field starts null, so construction
            // already calls RaisePropertyChanged once for Options.
            Options = new RouteOptions();
        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.SegmentInputDevice;
        public DistanceUnit Length
        {
            get => ctn;
            set
            {
                if (Equals(ctn, value)) return;
                ctn = value;
                RaisePropertyChanged(ContainerProperty.Length);
            }
        }
        private float? cto;
        public float? TravelTime
        {
            get => cto;
            set
            {
                if (cto == value) return;
                cto = value;
                RaisePropertyChanged(ContainerProperty.TravelTime);
            }
        }
        private double? ctp;
        [Browsable(false)]
        public double? ModerateTravelTime
        {
            get => ctp;
            set
            {
                if (ctp == value) return;
                ctp = value;
                RaisePropertyChanged(ContainerProperty.ModerateTravelTime);
            }
        }
        private double? ctq;
        [Browsable(false)]
        public double? MajorTravelTime
        {
            get => ctq;
            set
            {
                if (ctq == value) return;
                ctq = value;
                RaisePropertyChanged(ContainerProperty.MajorTravelTime);
            }
        }
        private RouteOptions ctr;
        public RouteOptions Options
        {
            get => ctr;
            set
            {
                if (Equals(ctr, value)) return;
                ctr = value;
                RaisePropertyChanged(ContainerProperty.Options);
            }
        }
        private byte[] cts;
        [Browsable(false)]
        public byte[] GpsData
        {
            get => cts;
            set
            {
                // Equals on arrays compares references, so a new array with identical bytes still
                // raises the event. Writing into the existing array raises nothing.
                if (Equals(cts, value)) return;
                cts = value;
                RaisePropertyChanged(ContainerProperty.GpsData);
            }
        }

        private float? ctt;
        [Browsable(false)]
        public float? FreeFlowTravelTime
        {
            get => ctt;
            set
            {
                if (ctt == value) return;
                ctt = value;
                RaisePropertyChanged(ContainerProperty.FreeFlowTravelTime);
            }
        }
        private float? ctu;
        [Browsable(false)]
        public float? NormallyExpectedTravelTime
        {
            get => ctu;
            set
            {
                if (ctu == value) return;
                ctu = value;
                RaisePropertyChanged(ContainerProperty.NormallyExpectedTravelTime);
            }
        }

        /// <summary>
        /// Returns a new empty list when no track is stored; otherwise the helper decodes the whole
        /// array.
        /// </summary>
        public List<GpsPosition> GetGpsDataPoint()
        {
            var results = new List<GpsPosition>();
            if (GpsData == null)
                return results;

            return GpsListPointHelper.ConvertGpsArrayToPositions(GpsData);
        }

        public void SetGpsDataPoint(IEnumerable<GpsPosition> mapPoint)
        {
            // ToList throws ArgumentNullException on a null sequence, and an empty sequence
            // reaches the helper as an empty list. The assignment goes through GpsData, so its
            // event is raised whenever the new array reference differs.
            GpsData = GpsListPointHelper.ConvertGpsPositionsToArray(mapPoint.ToList());
        }
        private SpeedUnit _speed = new SpeedUnit();
        public SpeedUnit Speed
        {
            get => _speed;
            set
            {
                if (_speed == value) return;
                _speed = value;
                RaisePropertyChanged(ContainerProperty.Speed);
            }
        }
        private DateTime ctv;
        public DateTime Timestamp
        {
            get => ctv;
            set
            {
                // DateTime equality compares ticks only, so a value that differs only in Kind is
                // treated as unchanged and raises no event.
                if (Equals(ctv, value)) return;
                ctv = value;
                RaisePropertyChanged(ContainerProperty.Timestamp);
            }
        }
        private int? ctw;
        [Browsable(false)]
        public int? VehicleCount
        {
            get => ctw;
            set
            {
                if (ctw == value) return;
                ctw = value;
                RaisePropertyChanged(ContainerProperty.VehicleCount);
            }
        }
        private float? ctx;
        [Browsable(false)]
        public float? Occupancy
        {
            get => ctx;
            set
            {
                if (ctx == value) return;
                ctx = value;
                RaisePropertyChanged(ContainerProperty.Occupancy);
            }
        }
        private float? cty;
        [Browsable(false)]
        public float? Headway
        {
            get => cty;
            set
            {
                if (cty == value) return;
                cty = value;
                RaisePropertyChanged(ContainerProperty.Headway);
            }
        }
        private float? ctz;
        /// <summary>
        /// Occupancy, Headway and Gap raise the same ContainerProperty identifiers as the
        /// like-named RtmsDevice properties.
        /// </summary>
        [Browsable(false)] public float? Gap
        {
            get => ctz;
            set
            {
                if (ctz == value) return;
                ctz = value;
                RaisePropertyChanged(ContainerProperty.Gap);
            }
        }

        private float? cua;
        [Browsable(false)]
        public float? Speed85
        {
            get => cua;
            set
            {
                if (cua == value) return;
                cua = value;
                RaisePropertyChanged(ContainerProperty.Speed85);
            }
        }
    }
}
