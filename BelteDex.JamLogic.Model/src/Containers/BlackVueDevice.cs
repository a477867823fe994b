/*
 * Extends VideoTrackingDevice with a product order, subscription start and end times, a capacity
 * and a locked flag. protobuf-net serializes all of these fields implicitly. Every setter follows
 * the same rule: compare with the stored value and return when they are equal. Otherwise it stores
 * the value and raises a change notification carrying the matching ModelFieldId, so listeners hear
 * only about real changes.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [Serializable]
    public class BlackVueDevice : VideoTrackingDevice
    {
        private string productOrder;
        private DateTime subscriptionStart;
        private DateTime subscriptionEnd;
        private int capacity;
        private bool locked;


        public BlackVueDevice()
        {
        }

        /// <summary>
        /// Copying is left to the VideoTrackingDevice copy constructor.
        /// </summary>
        public BlackVueDevice(BlackVueDevice device)
            : base(device)
        {
        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.BlackVue;

        public string ProductOrder
        {
            get => this.productOrder;

            set
            {
                // Ordinal comparison is case-sensitive, so a change of letter case alone still
                // stores the value and notifies.
                if (string.Equals(this.productOrder, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.productOrder = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.ProductOrder);
            }
        }

        public DateTime SubscriptionStart
        {
            get => this.subscriptionStart;

            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value with the same
                // ticks that differs only as Utc versus Local is therefore treated as unchanged
                // and is not stored.
                if (DateTime.Equals(this.subscriptionStart, value))
                {
                    return;
                }

                this.subscriptionStart = value;
                RaisePropertyChanged(fieldId: ModelFieldId.SubscriptionStart);
            }
        }

        public DateTime SubscriptionEnd
        {
            get => this.subscriptionEnd;

            set
            {
                if (DateTime.Equals(this.subscriptionEnd, value))
                {
                    return;
                }

                this.subscriptionEnd = value;
                RaisePropertyChanged(fieldId: ModelFieldId.SubscriptionEnd);
            }
        }

        public int Capacity
        {
            get => this.capacity;

            set
            {
                if (this.capacity == value)
                {
                    return;
                }

                this.capacity = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.Capacity);
            }
        }

        public bool Locked
        {
            get => this.locked;

            set
            {
                if (this.locked == value)
                {
                    return;
                }

                this.locked = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.Locked);
            }
        }
    }
}
