/*
 * Packs four numeric sign parameters into one comma-separated Settings string, which is the only
 * one of them protobuf-net serializes. The four properties read their slot through Decode_Settings
 * and write through Encode_Settings, which rebuilds the whole string and assigns it to Settings.
 * Assigning Settings raises notifications for all four derived properties and for Settings itself.
 * Each property setter then raises its own change once more after the encode.
 */
using ProtoBuf;

using System;

using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model.CommunicationSettings
{
    using static ChangeType;

    [Serializable]
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public sealed class RtaCommunicationSetting : NetworkCommunicationSetting
    {
        private string _settings;

        [ProtoIgnore]
        public override CommunicationType Type => CommunicationType.Rta;

        #region Settings Encode/Decode

        /// <summary>
        /// Returns 1 when Settings is null, empty or does not split into exactly four parts;
        /// otherwise it parses the part at index, e.g. "5,2,7,3" with index 2 gives 7. A part that
        /// is not a number from 0 to 65535 makes ushort.Parse throw.
        /// </summary>
        private ushort Decode_Settings(int index)
        {
            ushort val = 1;
            if (!string.IsNullOrEmpty(Settings))
            {
                var lst = Settings.Split(',');
                if (lst.Length == 4)
                    val = ushort.Parse(lst[index]);
            }

            return val;
        }

        /// <summary>
        /// Each branch re-decodes the other three slots from the current string. With Settings
        /// empty, setting index 0 to 9 yields "9,1,1,1"; an index outside 0 to 3 leaves Settings
        /// unchanged.
        /// </summary>
        private void Encode_Settings(ushort value, int index)
        {
            if (index == 0)
                Settings = $"{value},{Decode_Settings(1)},{Decode_Settings(2)},{Decode_Settings(3)}";
            else if (index == 1)
                Settings = $"{Decode_Settings(0)},{value},{Decode_Settings(2)},{Decode_Settings(3)}";
            else if (index == 2)
                Settings = $"{Decode_Settings(0)},{Decode_Settings(1)},{value},{Decode_Settings(3)}";
            else if (index == 3)
                Settings = $"{Decode_Settings(0)},{Decode_Settings(1)},{Decode_Settings(2)},{value}";
        }

        #endregion

        [ProtoIgnore]
        public ushort SignAddress
        {
            get => Decode_Settings(0);
            set
            {
                // Compares against the decoded slot, so writing the default 1 into an empty
                // Settings is treated as no change and the string stays empty.
                if (SignAddress == value)
                    return;
                Encode_Settings(value, 0);
                RaisePropertyChanged(ChangeType.SignAddress);
            }
        }

        [ProtoIgnore]
        public ushort SignGroupAddress
        {
            get => Decode_Settings(1);
            set
            {
                if (SignGroupAddress == value)
                    return;
                Encode_Settings(value, 1);
                RaisePropertyChanged(ChangeType.SignGroupAddress);
            }
        }

        [ProtoIgnore]
        public ushort PasswordOffset
        {
            get => Decode_Settings(2);
            set
            {
                if (PasswordOffset == value)
                    return;
                Encode_Settings(value, 2);
                RaisePropertyChanged(ChangeType.PasswordOffset);
            }
        }

        /// <summary>
        /// The slot holds a ushort but is cast to byte on read, so a stored 300 reads back as its
        /// low byte, 44.
        /// </summary>
        [ProtoIgnore]
        public byte SeedOffset
        {
            get => (byte)Decode_Settings(3);
            set
            {
                if (SeedOffset == value)
                    return;
                Encode_Settings(value, 3);
                RaisePropertyChanged(ChangeType.SeedOffset);
            }
        }

        /// <summary>
        /// The four derived properties are notified before Settings itself, and any string is
        /// accepted here, even one that decodes to defaults or makes the parse throw later.
        /// </summary>
        public string Settings
        {
            get => _settings;
            set
            {
                if (string.Equals(_settings, value, StringComparison.Ordinal))
                    return;
                _settings = value;
                RaisePropertyChanged(ChangeType.SignAddress);
                RaisePropertyChanged(ChangeType.SignGroupAddress);
                RaisePropertyChanged(ChangeType.PasswordOffset);
                RaisePropertyChanged(ChangeType.SeedOffset);
                RaisePropertyChanged(ChangeType.Settings);
            }
        }
    }
}
