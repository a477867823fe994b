/*
 * Holds the extra state of an AfadDevice on top of CommDevice: a paired unit serial number, an
 * RSSI byte, a usage mode and a flagging type. protobuf-net serializes all of these fields
 * implicitly. Each setter stores a value and raises a change notification tagged with its
 * ModelFieldId only when the value differs from the stored one, so reassigning the same value does
 * nothing.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public class AfadDevice : CommDevice
    {
        private string pairedUnitSerialNumber;
        private byte rssi;
        private AfadUsageMode usageMode;
        private AfadFlaggingType flaggingType;

        public AfadDevice()
        {
        }

        /// <summary>
        /// Delegates to the CommDevice copy constructor, which copies the communication setting and
        /// the interface pair.
        /// </summary>
        public AfadDevice(AfadDevice device)
            : base(device)
        {
        }

        /// <summary>
        /// Type is fixed for each class, so it is left out of serialization; CommDevice's
        /// ProtoInclude tag 2030 already records the subtype.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type => ContainerType.Afad;

        public string PairedUnitSerialNumber
        {
            get => this.pairedUnitSerialNumber;

            set
            {
                // Ordinal comparison is case-sensitive, so replacing "AB12" with "ab12" counts as
                // a change and notifies. Two nulls compare equal.
                if (string.Equals(this.pairedUnitSerialNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.pairedUnitSerialNumber = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.PairedUnitSerialNumber);
            }
        }

        public byte RSSI
        {
            get => this.rssi;

            set
            {
                if (this.rssi == value)
                {
                    return;
                }

                this.rssi = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.RSSI);
            }
        }

        public AfadUsageMode UsageMode
        {
            get => this.usageMode;
            set
            {
                if (this.usageMode == value)
                {
                    return;
                }

                this.usageMode = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.UsageMode);
            }
        }

        public AfadFlaggingType FlaggingType
        {
            get => this.flaggingType;
            set
            {
                if (this.flaggingType == value)
                {
                    return;
                }

                this.flaggingType = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.FlaggingType);
            }
        }
    }
}
