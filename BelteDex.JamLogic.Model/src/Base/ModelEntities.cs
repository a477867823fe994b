using System;
using System.Collections.Generic;
using ProtoBuf;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Model
{
    /// <summary>
    /// Non-generic view of a LogValue, for code that handles values of any type.
    /// </summary>
    public interface ILogValue
    {
    }

    /// <summary>
    /// The MULTI (sign message language) capabilities of a sign.
    /// </summary>
    [Serializable]
    [ProtoContract(SkipConstructor = true)]
    public class MultiParameters : IDatabaseEntity
    {
        /// <summary>
        /// Amber as 0xRRGGBB, the colour of monochrome signs.
        /// </summary>
        public static int DefaultAmberColor => 0xFFB400;

        /// <summary>
        /// DefaultAmberColor as opaque 0xAARRGGBB, the default foreground.
        /// </summary>
        public static uint DefaultAmberColor32 => 0xFF000000 | (uint)DefaultAmberColor;

        /// <summary>
        /// The parameters a sign gets when it gives none. A new instance has the same values.
        /// </summary>
        public static MultiParameters DefaultMultiParameters { get; } = new MultiParameters();

        [ProtoMember(1)]
        public int Id { get; set; }

        /// <summary>
        /// Default font number.
        /// </summary>
        [ProtoMember(2)]
        public int Font { get; set; } = 1;

        /// <summary>
        /// Page times and flash times, in tenths of a second.
        /// </summary>
        [ProtoMember(3)]
        public int PageOnTime { get; set; } = 30;

        [ProtoMember(4)]
        public int PageOffTime { get; set; }

        [ProtoMember(5)]
        public int FlashOn { get; set; } = 5;

        [ProtoMember(6)]
        public int FlashOff { get; set; } = 5;

        /// <summary>
        /// Default colours as 0xAARRGGBB.
        /// </summary>
        [ProtoMember(7)]
        public int ForegroundColor { get; set; } = unchecked((int)DefaultAmberColor32);

        [ProtoMember(8)]
        public int BackgroundColor { get; set; } = unchecked((int)0xFF000000);

        [ProtoMember(9)]
        public JustificationLine JustificationLine { get; set; } = JustificationLine.Center;

        [ProtoMember(10)]
        public JustificationPage JustificationPage { get; set; } = JustificationPage.Middle;

        [ProtoMember(11)]
        public int MaxPages { get; set; } = 6;

        [ProtoMember(12)]
        public int MaxMultistringLength { get; set; } = 1500;

        /// <summary>
        /// Culture of the sign's texts (day and month names), e.g. "en-US".
        /// </summary>
        [ProtoMember(13)]
        public string Language { get; set; } = "en-US";

        /// <summary>
        /// Time zone id of the sign's clock, or its offset from UTC in seconds.
        /// </summary>
        [ProtoMember(14)]
        public string TimeZone { get; set; } = "UTC";

        /// <summary>
        /// The colours the sign can show, as consecutive little-endian 4-byte 0xAARRGGBB values;
        /// null or empty allows any colour.
        /// </summary>
        [ProtoMember(15)]
        public byte[] SupportedColors { get; set; }

        [ProtoMember(16)]
        public MultiParametersOptions? SupportedOptions { get; set; }

        /// <summary>
        /// SupportedColors as opaque colours; empty when any colour is allowed.
        /// </summary>
        public IEnumerable<uint> GetSupportedColorsArray(DmsColorScheme colorScheme)
        {
            var colors = new List<uint>();
            for (int i = 0; SupportedColors != null && i + 4 <= SupportedColors.Length; i += 4)
            {
                colors.Add(BitConverter.ToUInt32(SupportedColors, i) | 0xFF000000);
            }
            return colors;
        }

        /// <summary>
        /// The lit and unlit colours of a monochrome sign: the default foreground and background.
        /// </summary>
        public uint GetMonochromeColorOn() => (uint)ForegroundColor | 0xFF000000;

        public uint GetMonochromeColorOff() => (uint)BackgroundColor | 0xFF000000;

        public List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal) => [];

        public List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal) => [];
    }

    /// <summary>
    /// The message that overrides the one a sign would show.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Override : IDatabaseEntity
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        public List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal) => [];

        public List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal) => [];
    }

    /// <summary>
    /// The settings of a tag reader; Type is the kind of tag it reads.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class SasProperties : IDatabaseEntity
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public SasTypes Type { get; set; }

        public List<KeyValuePair<IDatabaseEntity, IDatabaseEntity>> GetOneRelations(IDatabaseEntity newVal) => [];

        public List<KeyValuePair<object, object>> GetManyRelations(IDatabaseEntity newVal) => [];
    }

    /// <summary>
    /// Base of the readings an input device (e.g. a weather feed) delivers.
    /// </summary>
    [Serializable]
    [ProtoContract]
    [ProtoInclude(100, typeof(AmecStatus))]
    public abstract class InputDeviceBase
    {
    }
}
