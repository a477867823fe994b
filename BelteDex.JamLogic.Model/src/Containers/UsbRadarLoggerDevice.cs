/*
 * RadarDevice subtype that reports UsbRadarLogger as its container type and adds a SubAddress
 * string, which raises a SubAddress change notification when it changes.
 */
using System;
using BelteDex.JamLogic.Model.Constants;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class UsbRadarLoggerDevice : RadarDevice, IUsbRadarLoggerDevice
    {
        public UsbRadarLoggerDevice() : base() { }

        [ProtoIgnore]
        public override ContainerType Type
        {
            get
            {
                return ContainerType.UsbRadarLogger;
            }
        }

        private string _subAddress;
        public string SubAddress
        {
            get { return _subAddress; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "a" to "A" counts as a change.
                // Two nulls compare equal and skip the notification.
                if (string.Equals(_subAddress, value, StringComparison.Ordinal)) return;
                _subAddress = value;
                OnPropertyChanged(JamProperty.SubAddress);
            }
        }
    }
}
