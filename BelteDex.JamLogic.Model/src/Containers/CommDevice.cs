/*
 * Abstract base for the communication devices listed in its ProtoInclude attributes. It adds a
 * communication setting and an interface pair to Device, and its ProtoInclude list tells
 * protobuf-net which concrete subtype a serialized record holds. Subclasses copy through the
 * protected copy constructor and change values through setters that notify only on a real change.
 * GetOneRelations extends the relations returned by Device with the communication setting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using BelteDex.JamLogic.Model.CommunicationSettings;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.Containers
{
    /// <summary>
    /// Each tag number identifies a subtype on the wire. Tags must stay unique within this list and
    /// must not be renumbered or reused, or previously serialized devices are read as the wrong
    /// type or fail to load.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [ProtoInclude(2001, typeof(BlueGelDevice))]
    [ProtoInclude(2002, typeof(BlueMacDevice))]
    [ProtoInclude(2004, typeof(CameraDevice))]
    [ProtoInclude(2007, typeof(HarDevice))]
    [ProtoInclude(2008, typeof(JanusModDevice))]
    [ProtoInclude(2010, typeof(PtssDevice))]
    [ProtoInclude(2012, typeof(RadarDevice))]
    [ProtoInclude(2013, typeof(RegulatorDevice))]
    [ProtoInclude(2014, typeof(ResetBoxDevice))]
    [ProtoInclude(2015, typeof(RouteDevice))]
    [ProtoInclude(2019, typeof(TldDevice))]
    [ProtoInclude(2021, typeof(VideoTrackingDevice))]
    [ProtoInclude(2022, typeof(VisibilitySensorDevice))]
    [ProtoInclude(2023, typeof(VmsDevice))]
    [ProtoInclude(2024, typeof(WeatherStationDevice))]
    [ProtoInclude(2025, typeof(InputDevice))]
    [ProtoInclude(2026, typeof(LightTowerDevice))]
    [ProtoInclude(2027, typeof(ModemDevice))]
    [ProtoInclude(2028, typeof(MfiDevice))]
    [ProtoInclude(2029, typeof(WorkzoneMarkerDevice))]
    [ProtoInclude(2030, typeof(AfadDevice))]
    [ProtoInclude(2031, typeof(SasTagDevice))]
    [ProtoInclude(2032, typeof(DadDevice))]
    [Serializable]
    public abstract class CommDevice : Device
    {
        private CommunicationSetting communicationSetting;
        /// <summary>
        /// Named with @ because interface is a C# keyword.
        /// </summary>
        private Pair<uint?, uint?> @interface;

        protected CommDevice()
        {
        }

        /// <summary>
        /// Values are copied through the property setters after the Device copy constructor runs.
        /// Each copied value that differs from the new object's default therefore raises its change
        /// notification as it is assigned.
        /// </summary>
        protected CommDevice(CommDevice device)
            : base(device)
        {
            this.CommunicationSetting = device.CommunicationSetting;
            this.Interface = device.Interface;
        }

        [Browsable(false)]
        public CommunicationSetting CommunicationSetting
        {
            get => this.communicationSetting;
            set
            {
                // Static object.Equals treats two nulls as equal and otherwise defers to the
                // value's own Equals.
                if (Equals(this.communicationSetting, value))
                {
                    return;
                }

                this.communicationSetting = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.CommunicationSetting);
            }
        }

        [Browsable(false)]
        public Pair<uint?, uint?> Interface
        {
            get => this.@interface;

            set
            {
                if (Equals(this.@interface, value))
                {
                    return;
                }

                this.@interface = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.Interface);
            }
        }

        /// <summary>
        /// Starts from the Device relations for the same new value. Only when newVal is also a
        /// CommDevice does it append a pair made of this device's current communication setting and
        /// the new one. Either side of the pair may be null, and for any other entity type the base
        /// list is returned unchanged.
        /// </summary>
        public override List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
        {
            var current = base.GetOneRelations(newVal);

            if (newVal is CommDevice device)
            {
                current.Add(new KeyValuePair<IDatabaseEntity, IDatabaseEntity>(this.CommunicationSetting,
                    device.CommunicationSetting));
            }

            return current;
        }
    }
}
