/*
 * Base for every decoded sentence. Decode methods record parse failures in Exception, and
 * NmeaEncoding sets IsChecksumValid, leaving it null when no checksum was sent.
 */
using System;

namespace BelteDex.Geomatics.NMEA
{
    public abstract class NmeaSentence
    {
        public Exception Exception { get; internal set; }
        public bool? IsChecksumValid { get; internal set; }
        public abstract NmeaSentenceType SentenceType { get; }

        internal NmeaSentence()
        {
            Exception = null;
            IsChecksumValid = null;
        }
    }
}
