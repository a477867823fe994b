/*
 * Holds the state of a radar detector container that reports traffic figures for an upstream and a
 * downstream direction. Each value is a property that raises a change notification only when the
 * stored value actually changes. The Upstream byte drives the rest: setting it to a new value
 * first announces the change, then calls RecalculateDirections, which derives both direction enums
 * from that byte and clears or normalizes the two lane counts. Occupancy, gap, headway, speed and
 * per-lane statistics are plain stored values with no derivation between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// With ImplicitFields.AllFields, protobuf-net serializes every field of this class, private
    /// backing fields included, and numbers them implicitly from the field names. Renaming or
    /// adding a field can therefore shift the wire layout. Deserialization fills the fields
    /// directly, without running the setters or their change events.
    /// </summary>
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class RtmsDevice : RadarDataLoggerDevice
    {
        public RtmsDevice()
        {
        }

        /// <summary>
        /// Excluded from serialization because it returns a fixed value for the class rather than
        /// stored state.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Rtms;

        /// <summary>
        /// Derives UpstreamDirection and DownstreamDirection from the Upstream byte and tidies the
        /// lane counts. The setters it calls raise their own events, so one Upstream change can
        /// produce up to four further notifications after the Upstream one.
        /// </summary>
        public void RecalculateDirections()
        {
            // Null and zero are both treated as no direction configured, and both directions fall
            // back to Unset.
            if (Upstream.HasValue && Upstream.Value != 0)
            {
                UpstreamDirection = (LaneDirection) Upstream.Value;
                // The downstream code is the upstream code moved by 127 into the other half of the
                // byte range: 200 gives 73, 5 gives 132, 127 gives 254 and 128 gives 1. The result
                // stays within 1 to 254 and never overflows the byte.
                var downstreamByte = Upstream.Value;
                if (downstreamByte > 127)
                    downstreamByte -= 127;
                else
                    downstreamByte += 127;
                DownstreamDirection = (LaneDirection) downstreamByte;
            }
            else
            {
                UpstreamDirection = LaneDirection.Unset;
                DownstreamDirection = LaneDirection.Unset;
            }

            // This repeats the test above. Without an upstream direction both lane counts are
            // discarded; with one, a zero count becomes null so that zero and unset read the same.
            // The normalization happens only here, so a zero written to a lane count later stays
            // zero until Upstream changes or this method is called again.
            if (!Upstream.HasValue || Upstream.Value == 0)
            {
                UpstreamLanes = null;
                DownstreamLanes = null;
            }
            else
            {
                if (UpstreamLanes       == 0) UpstreamLanes = null;
                if (DownstreamLanes     == 0) DownstreamLanes = null;
            }
        }
        
        /// <summary>
        /// Backing field for Upstream; its setter is the only place in this class that calls
        /// RecalculateDirections.
        /// </summary>
        private byte? _upstream;
        private LaneDirection _upstreamDirection;
        private LaneDirection _downstreamDirection;


        public byte? Upstream
        {
            get => _upstream;
            set
            {
                // The early return stops an unchanged assignment from re-raising events or
                // re-deriving directions. The Upstream event is raised before the derived
                // properties are updated, so listeners see Upstream change while the directions
                // still hold their old values.
                if (_upstream == value) return;
                _upstream = value;
                RaisePropertyChanged(ContainerProperty.Upstream);
                RecalculateDirections();
            }
        }

        /// <summary>
        /// Normally written by RecalculateDirections, but it is public, so a direct assignment is
        /// overwritten the next time Upstream changes.
        /// </summary>
        public LaneDirection UpstreamDirection
        {
            get => _upstreamDirection;
            set
            {
                if (_upstreamDirection == value) return;
                _upstreamDirection = value;
                RaisePropertyChanged(ContainerProperty.UpstreamDirection);
            }
        }

        public LaneDirection DownstreamDirection
        {
            get => _downstreamDirection;
            set
            {
                if (_downstreamDirection == value) return;
                _downstreamDirection = value;
                RaisePropertyChanged(ContainerProperty.DownstreamDirection);
            }
        }

        /// <summary>
        /// Static fields shared by every instance: LaneFilterMinute defaults to 1 and the others to
        /// 0, and any assignment changes them for all instances at once.
        /// </summary>
        public static int DefaultLaneFilterCount     = 0;
        public static int DefaultLaneFilterMinute     = 1;
        public static int DefaultNormalOccupancy     = 0;
        public static int DefaultSlowOccupancy       = 0;
        public static int DefaultStoppedOccupancy    = 0;
        private int? csw;
        public int? UpstreamLanes
        {
            get => csw;
            set
            {
                if (csw == value) return;
                csw = value;
                RaisePropertyChanged(ContainerProperty.UpstreamLanes);
            }
        }
        private int? csx;
        public int? DownstreamLanes
        {
            get => csx;
            set
            {
                if (csx == value) return;
                csx = value;
                RaisePropertyChanged(ContainerProperty.DownstreamLanes);
            }
        }
        /// <summary>
        /// Both speed objects start as fresh SpeedUnit instances, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private SpeedUnit _downstreamSpeed = new SpeedUnit();
        public SpeedUnit DownstreamSpeed
        {
            get => _downstreamSpeed;
            set
            {
                if (_downstreamSpeed == value) return;
                _downstreamSpeed = value;
                RaisePropertyChanged(ContainerProperty.DownstreamSpeed);
            }
        }
        private SpeedUnit _downstreamSpeed85 = new SpeedUnit();
        public SpeedUnit DownstreamSpeed85
        {
            get => _downstreamSpeed85;
            set
            {
                if (_downstreamSpeed85 == value) return;
                _downstreamSpeed85 = value;
                RaisePropertyChanged(ContainerProperty.DownstreamSpeed85);
            }
        }
        private float? csy;
        /// <summary>
        /// Browsable(false) hides this and the other marked properties from property-grid style
        /// editors. It has no effect on serialization or change notification.
        /// </summary>
        [Browsable(false)]
        public float? Gap
        {
            get => csy;
            set
            {
                if (csy == value) return;
                csy = value;
                RaisePropertyChanged(ContainerProperty.Gap);
            }
        }
        private float? csz;
        [Browsable(false)]
        public float? DownstreamGap
        {
            get => csz;
            set
            {
                if (csz == value) return;
                csz = value;
                RaisePropertyChanged(ContainerProperty.DownstreamGap);
            }
        }
        private float? cta;
        [Browsable(false)]
        public float? Headway
        {
            get => cta;
            set
            {
                if (cta == value) return;
                cta = value;
                RaisePropertyChanged(ContainerProperty.Headway);
            }
        }
        private float? ctb;
        [Browsable(false)]
        public float? DownstreamHeadway
        {
            get => ctb;
            set
            {
                if (ctb == value) return;
                ctb = value;
                RaisePropertyChanged(ContainerProperty.DownstreamHeadway);
            }
        }
        private float? ctc;
        [Browsable(false)]
        public float? NormalOccupancy
        {
            get => ctc;
            set
            {
                if (ctc == value) return;
                ctc = value;
                RaisePropertyChanged(ContainerProperty.NormalOccupancy);
            }
        }
        private float? ctd;
        [Browsable(false)]
        public float? SlowOccupancy
        {
            get => ctd;
            set
            {
                if (ctd == value) return;
                ctd = value;
                RaisePropertyChanged(ContainerProperty.SlowOccupancy);
            }
        }
        private float? cte;
        [Browsable(false)]
        public float? StoppedOccupancy
        {
            get => cte;
            set
            {
                if (cte == value) return;
                cte = value;
                RaisePropertyChanged(ContainerProperty.StoppedOccupancy);
            }
        }
        private float? ctf;
        public float? Occupancy
        {
            get => ctf;
            set
            {
                if (ctf == value) return;
                ctf = value;
                RaisePropertyChanged(ContainerProperty.Occupancy);
            }
        }
        private float? ctg;
        public float? DownstreamOccupancy
        {
            get => ctg;
            set
            {
                if (ctg == value) return;
                ctg = value;
                RaisePropertyChanged(ContainerProperty.DownstreamOccupancy);
            }
        }
        private ushort? cth;
        public ushort? DownstreamVehicleCount
        {
            get => cth;
            set
            {
                if (cth == value) return;
                cth = value;
                RaisePropertyChanged(ContainerProperty.DownstreamVehicleCount);
            }
        }
        private int? cti;
        [Browsable(false)]
        public int? LaneFilterCount
        {
            get => cti;
            set
            {
                if (cti == value) return;
                cti = value;
                RaisePropertyChanged(ContainerProperty.LaneFilterCount);
            }
        }
        private int? ctj;
        [Browsable(false)]
        public int? LaneFilterMinute
        {
            get => ctj;
            set
            {
                if (ctj == value) return;
                ctj = value;
                RaisePropertyChanged(ContainerProperty.LaneFilterMinute);
            }
        }
		/// <summary>
		/// Per-lane statistics keyed by an int start as empty dictionaries rather than null.
		/// </summary>
		private Dictionary<int, LaneStatistics>? ctk = new Dictionary<int, LaneStatistics>();
        [Browsable(false)]
        public Dictionary<int, LaneStatistics>? LaneStatistics
        {
            get => ctk;
            set
            {
                // The setter compares references, so assigning a different dictionary with the
                // same contents still raises the event. Adding or removing entries in the existing
                // dictionary raises nothing.
                if (ReferenceEquals(ctk, value)) return;
                ctk = value;
                RaisePropertyChanged(ContainerProperty.LaneStatistics);
            }
        }
		private Dictionary<int, LaneStatistics>? ctl = new Dictionary<int, LaneStatistics>();
        [Browsable(false)]
        public Dictionary<int, LaneStatistics>? DownstreamLaneStatistics
        {
            get => ctl;
            set
            {
                if (ReferenceEquals(ctl, value)) return;
                ctl = value;
                RaisePropertyChanged(ContainerProperty.DownstreamLaneStatistics);
            }
        }
    }
}
