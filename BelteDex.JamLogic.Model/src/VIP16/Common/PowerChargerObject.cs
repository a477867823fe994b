/*
 * Extends a power object with a charging flag and a charger state, and raises an update event only
 * when either value changes. Deserialization reads the base object's fields first, then one byte
 * each for the flag and the state, then skips two bytes of padding.
 */
using System;
using System.IO;
using ProtoBuf;
using BelteDex.JamLogic.Common;
using BelteDex.JamLogic.Main;
using BelteDex.JamLogic.Model.VIP16.Constants;
using BelteDex.JamLogic.Model.VIP16.Main;
using BelteDex.Utilities;

namespace BelteDex.JamLogic.Model.VIP16.Common
{
    #region Power Charger Object class

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public class PowerChargerObject : PowerObject
    {
        #region Private fields

        private bool isCharging;
        private ChargerState chargerState;

        #endregion

        #region Public properties

        public bool IsCharging
        {
            get => isCharging;
            set
            {
                // Returning early on an unchanged value means repeated assignments raise no
                // IsCharging update.
                if(isCharging == value)
                    return;

                isCharging = value;
                UpdateAll(UpdateEvent.IsCharging);
            }
        }
        public ChargerState ChargerState
        {
            get => chargerState;
            set
            {
                if(chargerState == value)
                    return;

                chargerState = value;
                UpdateAll(UpdateEvent.ChargerState);
            }
        }

        #endregion

        #region Public methods

        #region Model Object serialization

        public override void Deserialize(BinaryReader r, float version)
        {
            base.Deserialize(r, version);

            // Only a byte of exactly 1 gives true, so 0 or 2 both read as false. Setting the value
            // through the property raises update events whenever it differs.
            IsCharging = r.ReadByte() == 1;
            ChargerState = (ChargerState)r.ReadByte();
            // Reads and discards two padding bytes so the stream ends up past this record.
            r.ReadUInt16BigEndian();        // Fill
        }

        #endregion

        #endregion
    }

    #endregion
}
