/*
 * Holds one device's settings and status as properties that protobuf-net stores under fixed member
 * numbers and Json.NET can also read and write. Every setter returns early when the value is
 * unchanged; otherwise it stores the value and passes the property name to
 * SetPropertyRaisePropertyChanged. UnitsPositions, UnitMode, IdleMode, TldDeviceType and Zone also
 * report SerializedData, because that string is a JSON view built from exactly those five
 * properties. Writing JSON to SerializedData populates the device back through the same setters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.TLD;
using Newtonsoft.Json;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// Protobuf member numbers 1 to 13 identify each property on the wire, so renumbering or
    /// reusing one stops previously serialized devices from reading back correctly.
    /// </summary>
    [Serializable, ProtoContract]
    public class TldDevice : CommDevice
    {
        private Pattern pattern;
        private DrivingSide drivingSide;
        private TldUnitMode unitMode;
        /// <summary>
        /// Starts as an empty list, so UnitsStatus is non-null before anything is assigned or
        /// deserialized.
        /// </summary>
        private IEnumerable<UnitInfo> unitStatus = new List<UnitInfo>();
        private TldPhasePlan phasePlan;
        /// <summary>
        /// Defaults to four zeros; OverwriteList on UnitsPositions makes protobuf-net replace this
        /// array on deserialization instead of appending to it.
        /// </summary>
        private int[] _unitsPositions = new[] { 0, 0, 0, 0 };
        private TldLightState idleMode;
        private TldDeviceType tldDeviceType;
        private List<string> pairedUnitsSerialNumbers = new List<string>();
        private byte rssi;
        private ActivationType _activationType;
        private int zone;
        private TldShortErrorStatus intersectionStatus;

        /// <inheritdoc />
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Tld;

        [ProtoMember(1)]
        public Pattern Pattern
        {
            get => this.pattern;
            set {
                if (this.pattern == value)
                    return;
                this.pattern = value;
                SetPropertyRaisePropertyChanged(nameof (Pattern));
            }
        }

        [ProtoMember(2)]
        public DrivingSide DrivingSide
        {
            get => this.drivingSide;
            set
            {
                if (this.drivingSide == value)
                    return;
                this.drivingSide = value;
                SetPropertyRaisePropertyChanged(nameof (DrivingSide));
            }
        }

        /// <summary>
        /// DefaultValue combined with DefaultValueHandling.Populate makes Json.NET assign Primary
        /// when UnitMode is missing from the JSON. IsRequired makes protobuf-net write the value
        /// even when it equals the declared default, so the mode read back does not depend on the
        /// field's initial value.
        /// </summary>
        [DefaultValue(TldUnitMode.Primary), ProtoMember(3, IsRequired = true), JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public TldUnitMode UnitMode
        {
            get => this.unitMode;
            set
            {
                if (this.unitMode == value)
                    return;
                this.unitMode = value;
                // SerializedData's content includes UnitMode, so its listeners are notified along
                // with UnitMode's own.
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
                SetPropertyRaisePropertyChanged(nameof (UnitMode));
            }
        }

        [Browsable(false), ProtoMember(4)]
        public IEnumerable<UnitInfo> UnitsStatus
        {
            get => this.unitStatus;
            set
            {
                if (object.Equals(this.unitStatus, value))
                    return;
                this.unitStatus = value;
                SetPropertyRaisePropertyChanged(nameof (UnitsStatus));
            }
        }

        [Browsable(false), ProtoMember(5)]
        public TldPhasePlan PhasePlan
        {
            get => this.phasePlan;
            set
            {
                if (object.Equals(this.phasePlan, value))
                    return;
                this.phasePlan = value;
                SetPropertyRaisePropertyChanged(nameof (PhasePlan));
            }
        }

        [Browsable(false), ProtoMember(6, OverwriteList = true)]
        public int[] UnitsPositions
        {
            get => this._unitsPositions;
            set
            {
                // Arrays compare by reference here, so changing an element in place raises no
                // notification for UnitsPositions or SerializedData; only assigning a different
                // array does.
                if (object.Equals(this._unitsPositions, value))
                    return;
                this._unitsPositions = value;
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
                SetPropertyRaisePropertyChanged(nameof (UnitsPositions));
            }
        }

        [ProtoMember(7)]
        public TldLightState IdleMode
        {
            get => this.idleMode;
            set
            {
                if (this.idleMode == value)
                    return;
                this.idleMode = value;
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
                SetPropertyRaisePropertyChanged(nameof (IdleMode));
            }
        }

        [ProtoMember(8)]
        public TldDeviceType TldDeviceType
        {
            get => this.tldDeviceType;
            set
            {
                if (this.tldDeviceType == value)
                    return;
                this.tldDeviceType = value;
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
                SetPropertyRaisePropertyChanged(nameof (TldDeviceType));
            }
        }

        [ProtoMember(9)]
        public List<string> PairedUnitsSerialNumbers
        {
            get => this.pairedUnitsSerialNumbers;
            set
            {
                // For List<string> this is reference equality, so adding or removing serial
                // numbers on the current list raises nothing.
                if (object.Equals(this.pairedUnitsSerialNumbers, value))
                    return;
                this.pairedUnitsSerialNumbers = value;
                SetPropertyRaisePropertyChanged(nameof (PairedUnitsSerialNumbers));
            }
        }

        [ProtoMember(10)]
        public byte RSSI
        {
            get => this.rssi;
            set
            {
                if (this.rssi == value)
                    return;
                this.rssi = value;
                SetPropertyRaisePropertyChanged(nameof (RSSI));
            }
        }

        [ProtoMember(11)]
        public ActivationType ActivationType
        {
            get => this._activationType;
            set
            {
                if (this._activationType == value)
                    return;
                this._activationType = value;
                SetPropertyRaisePropertyChanged(nameof (ActivationType));
            }
        }

        [ProtoMember(12)]
        public int Zone
        {
            get => this.zone;
            set
            {
                if (this.zone == value)
                    return;
                this.zone = value;
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
                SetPropertyRaisePropertyChanged(nameof (Zone));
            }
        }

        [ProtoMember(13)]
        public TldShortErrorStatus IntersectionStatus
        {
            get => this.intersectionStatus;
            set
            {
                if (this.intersectionStatus == value)
                    return;
                this.intersectionStatus = value;
                SetPropertyRaisePropertyChanged(nameof (IntersectionStatus));
            }
        }

        /// <summary>
        /// Excluded from both protobuf and JSON so this derived view is never stored alongside the
        /// properties it is built from.
        /// </summary>
        [ProtoIgnore, JsonIgnore, Browsable(false)]
        public string SerializedData
        {
            get
            {
                // The anonymous object limits the JSON to those five property names; with
                // defaults, UnitsPositions comes out as an indented array of four zeros and Zone
                // as 0.
                return JsonConvert.SerializeObject(new
                {
                    this.UnitsPositions,
                    this.UnitMode,
                    this.IdleMode,
                    this.TldDeviceType,
                    this.Zone
                }, Formatting.Indented);
            }
            set
            {
                // Comparing with the current indented output skips the work when a caller writes
                // back exactly what it read. Equal values in any other formatting still go on to
                // populate.
                if (string.Equals(this.SerializedData, value, StringComparison.Ordinal))
                    return;
                JsonSerializerSettings settings = new JsonSerializerSettings();
                // Replace makes collections in the incoming JSON replace the existing instances
                // instead of being merged into them.
                settings.ObjectCreationHandling = ObjectCreationHandling.Replace;
                // PopulateObject sets each matching writable public property through its setter,
                // so the individual notifications fire. It is not limited to the five properties
                // the getter emits.
                JsonConvert.PopulateObject(value, this, settings);
                SetPropertyRaisePropertyChanged(nameof(SerializedData));
            }
        }
    }
}
