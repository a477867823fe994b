/*
 * Models a camera communication device with one extra flag, ControlInSystemBrowser. It also serves
 * as the protobuf base for PhotoRadarDevice under tag 2009.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace BelteDex.JamLogic.Model.Containers
{
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    [ProtoInclude(2009, typeof(PhotoRadarDevice))]
    [Serializable]
    public class CameraDevice : CommDevice
    {
        private bool controlInSystemBrowser;

        public CameraDevice()
        {
        }

        [ProtoIgnore]
        public override Constants.ContainerType Type => Constants.ContainerType.Camera;

        /// <summary>
        /// Browsable(false) hides the flag from property-grid style editors; setting it still
        /// raises a notification on change.
        /// </summary>
        [Browsable(false)]
        public bool ControlInSystemBrowser
        {
            get => this.controlInSystemBrowser;

            set
            {
                if (this.controlInSystemBrowser == value)
                {
                    return;
                }

                this.controlInSystemBrowser = value;
                this.RaisePropertyChanged(fieldId: ModelFieldId.ControlInSystemBrowser);
            }
        }
    }
}
