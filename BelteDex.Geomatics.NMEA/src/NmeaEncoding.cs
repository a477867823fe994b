/*
 * Turns raw NMEA bytes into decoded sentence objects. Decode(byte[]) runs a byte-at-a-time state
 * machine: it finds each '$', collects the command up to a comma or '*', collects data up to '*'
 * or a carriage return, and XORs the bytes to compare against a two-digit hex checksum. Each
 * finished sentence goes through DecodeSentence, which maps the command with GetSentenceType and
 * dispatches to that class's Decode. The list is wrapped in NmeaSentences, and FinalCalculation
 * then marks each GSV satellite that appears in any GSA list as used. Text and bytes are converted
 * with code page 1252 throughout.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace BelteDex.Geomatics.NMEA
{
    public class NmeaEncoding
    {
        /// <summary>
        /// A command reaching 8 bytes abandons the sentence, so the zero written after a command
        /// always stays in bounds.
        /// </summary>
        private const int NpMaxCmdLen = 8;
        /// <summary>
        /// 256 data bytes without a terminator abandon the sentence, which keeps the data
        /// terminator in bounds too.
        /// </summary>
        private const int NpMaxDataLen = 256;

        static NmeaEncoding()
        {
            // Code page 1252 is not built into .NET Core and later, so the provider is registered
            // once before any GetEncoding(1252) call below.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static byte[] GetBytes(string data)
        {
            return Encoding.GetEncoding(1252).GetBytes(data);
        }

        public static string GetString(byte[] data)
        {
            return Encoding.GetEncoding(1252).GetString(data);
        }

        /// <summary>
        /// Each sentence in the text must end with '*' plus two hex digits or with a carriage
        /// return to be emitted.
        /// </summary>
        public static NmeaSentences Decode(string data)
        {
            return Decode(GetBytes(data));
        }

        public static string StripZeros(string data)
        {
            // Cuts at the first NUL. This drops stale bytes left behind the terminator in the
            // reused decode buffers.
            var nullChar = data.IndexOf("\0", StringComparison.Ordinal);
            if (nullChar >= 0)
            {
                data = data.Remove(nullChar);
            }

            return data.Trim();
        }

        public static NmeaSentenceType GetSentenceType(byte[] type)
        {
            return GetSentenceType(GetString(type));
        }

        public static NmeaSentenceType GetSentenceType(string type)
        {
            type = StripZeros(type);

            // Anything shorter than five characters cannot hold a two-character prefix plus a
            // three-letter code.
            if (type.Length < 5)
                return NmeaSentenceType.Unknown;

            // The first two characters are skipped and the next three are matched
            // case-insensitively, so "GPRMC", "GNRMC" and "gprmc" all map to Gprmc.
            type = type.Substring(2, 3).ToLowerInvariant();
            
            switch (type)
            {
                case "gga":
                    return NmeaSentenceType.Gpgga;
                case "gll":
                    return NmeaSentenceType.Gpgll;
                case "gsa":
                    return NmeaSentenceType.Gpgsa;
                case "gsv":
                    return NmeaSentenceType.Gpgsv;
                case "rmc":
                    return NmeaSentenceType.Gprmc;
                case "vtg":
                    return NmeaSentenceType.Gpvtg;
                case "zda":
                    return NmeaSentenceType.Gpzda;
                default:
                    return NmeaSentenceType.Unknown;
            }
        }

        public static NmeaSentences Decode(byte[] dataArray)
        {
            var state = NmeaState.NpStateSom;
            byte checksumExpect = 0;
            byte checksumActual = 0;
            int index = 0;
            // Both buffers are reused across sentences and never cleared. Each sentence writes a
            // zero after its last byte, and StripZeros later cuts there.
            var cmdArray = new byte[NpMaxCmdLen];
            var dataBytes = new byte[NpMaxDataLen];
            var sentences = new List<NmeaSentence>();

            // Only sentences finished within this array are emitted. One still open at its end is
            // dropped, and no state carries over to the next call.
            int len = dataArray.Length;
            byte data;
            for (int x = 0; x < len; x++)
            {
                data = dataArray[x];
                switch (state)
                {
                    case NmeaState.NpStateSom:
                        // Bytes before a '$' are ignored, which skips line feeds and partial
                        // sentences.
                        if (data == '$')
                        {
                            checksumExpect = 0;
                            index = 0;
                            state = NmeaState.NpStateCmd;
                        }
                        break;
                    case NmeaState.NpStateCmd:
                        if (data == ',' || data == '*')
                        {
                            cmdArray[index] = 0;
                            // The comma ending the command is part of the checksummed text, so it
                            // is XORed in before data collection starts with index reset.
                            checksumExpect ^= data;
                            index = 0;
                            state = NmeaState.NpStateData;
                        }
                        else
                        {
                            cmdArray[index++] = data;
                            checksumExpect ^= data;
                            if (index >= NpMaxCmdLen)
                                state = NmeaState.NpStateSom;
                        }
                        break;
                    case NmeaState.NpStateData:
                        if (data == '*')
                        {
                            dataBytes[index] = 0;
                            // The '*' itself is not XORed. The next two bytes are read as the hex
                            // checksum.
                            state = NmeaState.NpStateChecksum1;
                        }
                        else if (data == 13)
                        {
                            // A carriage return with no '*' ends the sentence unchecked, so its
                            // IsChecksumValid stays null and IsGpsPositionValid on it returns
                            // false.
                            dataBytes[index] = 0;
                            sentences.Add(DecodeSentence(cmdArray, dataBytes));
                            state = NmeaState.NpStateSom;
                        }
                        else
                        {
                            checksumExpect ^= data;
                            dataBytes[index] = data;
                            if ((++index) >= NpMaxDataLen)
                                state = NmeaState.NpStateSom;
                        }
                        break;
                    case NmeaState.NpStateChecksum1:
                        // Digits map to 0–9, and other bytes are read as hex letters counted from
                        // 'A'. For "*4F" this step gives 0x40 and the next step gives 0x4F.
                        if ((data - '0') <= 9)
                            checksumActual = (byte)(((data - '0')) << 4);
                        else
                            checksumActual = (byte)(((data - 'A') + 10) << 4);

                        state = NmeaState.NpStateChecksum2;
                        break;
                    case NmeaState.NpStateChecksum2:
                        if ((data - '0') <= 9)
                            checksumActual |= (byte)((data - '0'));
                        else
                            checksumActual |= (byte)((data - 'A') + 10);

                        NmeaSentence s = DecodeSentence(cmdArray, dataBytes);
                        sentences.Add(s);
                        // The flag is true only when the received value equals the running XOR of
                        // the command, its comma and the data.
                        s.IsChecksumValid = (checksumExpect == checksumActual);
                        state = NmeaState.NpStateSom;
                        break;
                    default:
                        state = NmeaState.NpStateSom;
                        break;
                }
            }

            // Put all NmeaSentences together
            var n = new NmeaSentences(sentences);
            // Runs after every sentence is collected, so GSA and GSV sentences may come in any
            // order within one call.
            FinalCalculation(n);
            return n;
        }

        /// <summary>
        /// Mutates Satellite objects in place. Every GSV satellite whose Id appears in any GSA
        /// Satellites list in the same collection gets Used = true. Nothing happens unless both
        /// types are present, and no flag is ever reset to false.
        /// </summary>
        public static void FinalCalculation(NmeaSentences sentences)
        {
            // Merging Gpgsv with Gpgsa
            var GpgsaSetences = sentences.OfType<Gpgsa>().ToArray();
            var gpgsvSentences = sentences.OfType<Gpgsv>().ToArray();

            if ((GpgsaSetences.Length > 0) && (gpgsvSentences.Length > 0))
            {
                foreach (var s in gpgsvSentences)
                {
                    // Satellites is null when a GSV sentence failed before its list was built.
                    if (s.Satellites != null)
                    {
                        foreach (var satellite in s.Satellites)
                        {
                            if (GpgsaSetences.Any(T => T.Satellites != null && T.Satellites.Contains(satellite.Id)))
                            {
                                satellite.Used = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unrecognized commands become UnknownSentence here, so this overload never reaches the
        /// NotSupportedException thrown for Unknown below.
        /// </summary>
        public static NmeaSentence DecodeSentence(string sType, string data)
        {
            NmeaSentenceType type = GetSentenceType(sType);
            if (type == NmeaSentenceType.Unknown)
                return new UnknownSentence(sType, data);
            else return DecodeSentence(type, data);
        }

        public static NmeaSentence DecodeSentence(byte[] sType, byte[] data)
        {
            // Both buffers are read as code page 1252, and stale bytes after their zero
            // terminators are cut later by StripZeros.
            return DecodeSentence(GetString(sType), GetString(data));
        }

        public static NmeaSentence DecodeSentence(NmeaSentenceType type, byte[] data)
        {
            return DecodeSentence(type, GetString(data));
        }

        public static NmeaSentence DecodeSentence(NmeaSentenceType type, string data)
        {
            // After stripping, the per-type Decode methods see only the comma fields after the
            // command, ending before '*'.
            data = StripZeros(data);
            NmeaSentence decoded = null;
            switch (type)
            {
                case NmeaSentenceType.Gpgga:
                    decoded = Gpgga.Decode(data);
                    break;
                case NmeaSentenceType.Gpgsa:
                    decoded = Gpgsa.Decode(data);
                    break;
                case NmeaSentenceType.Gpgsv:
                    decoded = Gpgsv.Decode(data);
                    break;
                case NmeaSentenceType.Gpgll:
                    decoded = Gpgll.Decode(data);
                    break;
                case NmeaSentenceType.Gprmc:
                    decoded = Gprmc.Decode(data);
                    break;
                case NmeaSentenceType.Gpvtg:
                    decoded = Gpvtg.Decode(data);
                    break;
                case NmeaSentenceType.Gpzda:
                    decoded = Gpzda.Decode(data);
                    break;
                case NmeaSentenceType.Unknown:
                    // Calling this overload directly with Unknown throws.
                    throw new NotSupportedException();
            }
            return decoded;
        }

        /// <summary>
        /// Reads the text as DDMM.mmmm: dividing by 100 splits whole degrees from minutes. For
        /// "4916.45", 49.1645 gives d = 49 and m = 16.45 / 60 ≈ 0.27417, so the result is about
        /// 49.27417. The arithmetic is done in single precision, and the hemisphere sign is applied
        /// by the caller.
        /// </summary>
        public static double DdmmssToDoubleDegrees(string data)
        {
            float @float = (Convert.ToSingle(data, CultureInfo.InvariantCulture)) / 100.0f;
            var d = (int)@float;
            double m = ((@float - d) * 100.0f) / 60.0f;

            return d + m;
        }

        /// <summary>
        /// Parser states in order: waiting for '$', command, data, then the first and second
        /// checksum digits.
        /// </summary>
        private enum NmeaState
        {
            NpStateSom,
            NpStateCmd,
            NpStateData,
            NpStateChecksum1,
            NpStateChecksum2
        }
    }
}
