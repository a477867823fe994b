/*
 * Decodes framed NMEA text with NmeaEncoding and checks the typed sentence objects it returns. The
 * checks cover field values, checksum state, handling of blank fields and unknown sentences, and
 * how GetBestPosition and GetBestDateTime choose among the decoded list. Frame builds each test
 * sentence with a correct checksum, so only the test that needs bad or missing checksums writes
 * raw text.
 */
using System.Linq;
using System.Text;
using BelteDex.Geomatics.NMEA;

namespace BelteDex.Tests.Nmea
{
    public class NmeaEncodingTests
    {
        // Frames a body as "$BODY*hh\r\n" with its XOR checksum.
        private static string Frame(string body)
        {
            // The XOR covers only the body bytes, not the "$" or "*" delimiters.
            byte sum = 0;
            foreach (var b in Encoding.ASCII.GetBytes(body)) sum ^= b;
            // X2 gives two uppercase hex digits, so a sum of 10 is written "0A".
            return "$" + body + "*" + sum.ToString("X2") + "\r\n";
        }

        [Fact]
        public void DecodesEveryKnownTypeFromOneStream()
        {
            // Eight frames are joined in one string. The last, PGRME, is not a known type.
            var text = Frame("GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,003.1,W")
                     + Frame("GPGLL,4916.45,N,12311.12,W,225444,A")
                     + Frame("GPGSA,A,3,04,05,,09,12,,,24,,,,,2.5,1.3,2.1")
                     + Frame("GPGSV,1,1,02,04,40,083,46,07,17,308,41")
                     + Frame("GPVTG,054.7,T,034.4,M,005.5,N,010.2,K")
                     + Frame("GPZDA,201530.00,04,07,2002,00,00")
                     + Frame("GPGGA,123519,4807.038,N,01131.000,W,1,08,0.9,545.4,M,46.9,M,,")
                     + Frame("PGRME,15.0,M,45.0,M,25.0,M");
            var s = NmeaEncoding.Decode(text);

            // The results come back in the order of the input.
            Assert.Equal(new[] { NmeaSentenceType.Gprmc, NmeaSentenceType.Gpgll, NmeaSentenceType.Gpgsa, NmeaSentenceType.Gpgsv,
                NmeaSentenceType.Gpvtg, NmeaSentenceType.Gpzda, NmeaSentenceType.Gpgga, NmeaSentenceType.Unknown },
                s.Select(x => x.SentenceType));
            Assert.All(s, x => Assert.True(x.IsChecksumValid));

            var gga = s.OfType<Gpgga>().Single();
            Assert.Null(gga.Exception);
            // 4807.038 is degrees and minutes: 48 + 7.038/60 = 48.1173.
            Assert.Equal(48.1173, gga.Latitude, 4);
            // 011 degrees 31 minutes is 11 + 31/60 = 11.516667, negated because the hemisphere is
            // W.
            Assert.Equal(-11.516667, gga.Longitude, 4);
            // The time field 123519 is read as hh mm ss.
            Assert.Equal(new TimeSpan(12, 35, 19), gga.Time);
            Assert.Equal(FixQuality.GpsFixSps, gga.FixQuality);
            Assert.Equal(8, gga.NumberOfSatellites);
            Assert.Equal(545.4, gga.Altitude, 3);
            Assert.Equal(46.9, gga.GeoidSeparation, 3);
            // The DGPS age field is blank, so it reads as null rather than zero.
            Assert.Null(gga.DgpsAge);
            Assert.True(gga.IsGpsPositionValid);

            // The speed is taken from the field tagged K, not the knots field.
            Assert.Equal(10.2, s.OfType<Gpvtg>().Single().GroundSpeedKmh, 3);
            // Zone fields 00,00 mean the UTC time is the time as sent.
            Assert.Equal(new DateTime(2002, 7, 4, 20, 15, 30), s.OfType<Gpzda>().Single().UtcDateTime);
            // The GSA fix lists satellite 04 but not 07.
            Assert.Equal(new[] { true, false }, s.OfType<Gpgsv>().Single().Satellites.Select(x => x.Used));
            var unknown = s.OfType<UnknownSentence>().Single();
            // Type holds the sentence name. Data holds the body after the first comma, without the
            // checksum.
            Assert.Equal(("PGRME", "15.0,M,45.0,M,25.0,M"), (unknown.Type, unknown.Data));
        }

        // ZDA sends its time in UTC; the zone fields give the local offset from it.
        [Fact]
        public void ZdaTimeIsUtcAndTheZoneGivesTheLocalTime()
        {
            // A zone of 02,00 is two hours ahead of UTC, so 20:15:30 UTC becomes a local time of
            // 22:15:30.
            var zda = NmeaEncoding.Decode(Frame("GPZDA,201530.00,04,07,2002,02,00")).OfType<Gpzda>().Single();
            Assert.Equal(new DateTime(2002, 7, 4, 20, 15, 30), zda.UtcDateTime);
            Assert.Equal(new DateTime(2002, 7, 4, 22, 15, 30), zda.DateTime);
        }

        // Receivers leave the magnetic variation, an untracked satellite's SNR and the magnetic
        // track blank; the sentence stays valid.
        [Fact]
        public void BlankOptionalFieldsKeepTheSentenceValid()
        {
            // The RMC also carries an extra trailing mode field, and the GSV satellite's last
            // field is empty.
            var s = NmeaEncoding.Decode(Frame("GPRMC,123519,A,4807.038,N,01131.000,E,022.4,084.4,230394,,,A")
                                      + Frame("GPGSV,1,1,01,04,40,083,")
                                      + Frame("GPVTG,077.52,T,,M,005.5,N,010.2,K"));
            Assert.True(s.OfType<Gprmc>().Single().IsGpsPositionValid);
            // The blank SNR reads as 0.
            Assert.Equal(0, s.OfType<Gpgsv>().Single().Satellites.Single().SignalQuality);
            Assert.Equal(10.2, s.OfType<Gpvtg>().Single().GroundSpeedKmh, 3);
        }

        [Fact]
        public void ChecksumIsReportedBadOrMissing()
        {
            // The right checksum of this GLL is 31.
            var s = NmeaEncoding.Decode("$GPGLL,4916.45,N,12311.12,W,225444,A*00\r\n$GPGLL,4916.45,N,12311.12,W,225444,A\r\n");
            // With the wrong checksum "*00" the result is false. With no checksum at all it is
            // null, not false.
            Assert.False(s[0].IsChecksumValid);
            Assert.Null(s[1].IsChecksumValid);
            // Although both GLLs report status A, neither counts as a valid position, so no best
            // position is found.
            Assert.All(s.OfType<Gpgll>(), x => Assert.False(x.IsGpsPositionValid));
            Assert.Null(s.GetBestPosition());
        }

        [Fact]
        public void SentenceWithEmptyBodyDoesNotTakeThePreviousBody()
        {
            // The second frame's body is empty after the comma, and its Data must be empty too.
            var s = NmeaEncoding.Decode(Frame("GPGLL,4916.45,N,12311.12,W,225444,A") + Frame("GPTXT,"));
            Assert.Equal("", ((UnknownSentence)s[1]).Data);
        }

        [Fact]
        public void BestPositionPrefersValidRmcThenGga()
        {
            var gll = Frame("GPGLL,4916.45,N,12311.12,W,225444,A");
            var gga = Frame("GPGGA,123519,4807.038,N,01131.000,E,1,08,0.9,545.4,M,46.9,M,,");
            var voidRmc = Frame("GPRMC,123519,V,1000.000,N,01000.000,E,022.4,084.4,230394,003.1,W");
            var rmc = Frame("GPRMC,123519,A,1000.000,N,01000.000,E,022.4,084.4,230394,003.1,W");

            // The void RMC (status V) is skipped, and the GGA wins over the GLL.
            Assert.IsType<Gpgga>(NmeaEncoding.Decode(gll + voidRmc + gga).GetBestPosition());
            // A valid RMC is preferred even though the GGA came first.
            Assert.IsType<Gprmc>(NmeaEncoding.Decode(gll + gga + rmc).GetBestPosition());
            // A GLL alone is still used when nothing better is present.
            Assert.IsType<Gpgll>(NmeaEncoding.Decode(gll).GetBestPosition());
            // The GGA fix quality 0 means no fix.
            Assert.Null(NmeaEncoding.Decode(Frame("GPGGA,123519,4807.038,N,01131.000,E,0,00,,,M,,M,,")).GetBestPosition());
            // ZDA is preferred over RMC as the source of the date and time.
            Assert.IsType<Gpzda>(NmeaEncoding.Decode(rmc + Frame("GPZDA,201530.00,04,07,2002,00,00")).GetBestDateTime());
        }

        [Fact]
        public void DecodeSentenceRoutesUnknownTypesAndRejectsTheUnknownEnum()
        {
            Assert.IsType<UnknownSentence>(NmeaEncoding.DecodeSentence("GPXYZ", "1,2"));
            // The GN talker prefix maps to the same type as GP for GGA.
            Assert.Equal(NmeaSentenceType.Gpgga, NmeaEncoding.GetSentenceType("GNGGA"));
            Assert.Throws<NotSupportedException>(() => NmeaEncoding.DecodeSentence(NmeaSentenceType.Unknown, "1"));
            // A body with too few fields is reported through the Exception property instead of
            // being thrown.
            Assert.NotNull(Gpgga.Decode("12").Exception);
        }
    }
}
