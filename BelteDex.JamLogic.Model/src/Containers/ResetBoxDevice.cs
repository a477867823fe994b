/*
 * Describes a reset-box communication device whose only stored state is an optional counter. Its
 * container type is fixed rather than stored.
 */
using System;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.Containers
{
    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class ResetBoxDevice : CommDevice
    {
        #region Fields

        private uint? _counter;

        #endregion

        #region C'tors

        public ResetBoxDevice()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Type is computed, not stored, so it is excluded from serialization and from the implicit
        /// public-member tags.
        /// </summary>
        [ProtoIgnore]
        public override ContainerType Type
        {
            get { return ContainerType.ResetBox; }
        }

        /// <summary>
        /// Null is distinct from zero: changing null to 0 marks a change, and a null counter is not
        /// written when serialized.
        /// </summary>
        public uint? Counter
        {
            get
            {
                return _counter;
            }

            set
            {
                if (Equals(_counter, value))
                    return;

                _counter = value;
                MarkAsModified(nameof(Counter));
            }
        }

        #endregion
    }
}
