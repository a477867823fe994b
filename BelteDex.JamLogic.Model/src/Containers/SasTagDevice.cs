/*
 * Models a communication device that carries a SasProperties object. It adds a change-notifying
 * property for that object, a copy constructor, and an extra one-to-one relation used when
 * comparing entities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Sas;


namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
    public class SasTagDevice : CommDevice
    {
        private SasProperties ctm = new SasProperties();
        public SasTagDevice()
        {
        }

        protected SasTagDevice(SasTagDevice source)
            : base(source)
        {
            SasProperties = source.SasProperties;
        }

        [ProtoIgnore]
        public override ContainerType Type => ContainerType.SasTag;

        [Browsable(false)]
        public SasProperties SasProperties
        {
            get => ctm;
            set
            {
                // The static object.Equals handles null on either side and otherwise calls the
                // stored object's Equals, so an equal value raises no event.
                if (Equals(ctm, value)) return;
                ctm = value;
                RaisePropertyChanged(ContainerProperty.SasProperties);
            }
        }

        /// <summary>
        /// Extends the base list with a pair matching this device's SasProperties to the one in
        /// newVal. When newVal is not a SasTagDevice, only the base pairs are returned.
        /// </summary>
        public override List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal)
        {
            var oneRelations = base.GetOneRelations(newVal);
            if (newVal is SasTagDevice source)
                oneRelations.Add(new KeyValuePair<IDatabaseEntity, IDatabaseEntity>(SasProperties, source.SasProperties));

            return oneRelations;
        }
    }
}
