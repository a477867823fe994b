/*
 * Keeps the raw command and data of a sentence that GetSentenceType does not recognize. Both are
 * cut at the first NUL and trimmed, and no fields are parsed.
 */
namespace BelteDex.Geomatics.NMEA
{
    public class UnknownSentence : NmeaSentence
    {
        public string Type { get; private set; }
        public string Data { get; private set; }

        internal UnknownSentence(string type, string data)
        {
            Type = NmeaEncoding.StripZeros(type);
            Data = NmeaEncoding.StripZeros(data);
        }

        public override NmeaSentenceType SentenceType
        {
            get { return NmeaSentenceType.Unknown; }
        }
    }
}
