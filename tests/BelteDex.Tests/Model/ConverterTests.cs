/*
 * Checks the model's value converters under fixed cultures. Unit converters switch between metric
 * and imperial values and unit names by culture. Display converters format raw values, or fall
 * back to null, empty text or the input when the type or range is wrong. The
 * DistanceEventConverter cases set the current culture through ModelTestSupport.InCulture because
 * those assertions read CultureInfo.CurrentCulture.
 */
using System.Globalization;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Converters;
using BelteDex.JamLogic.Model.Translator;

namespace BelteDex.Tests.Model
{
    public class ConverterTests
    {
        /// <summary>
        /// Cultures are created by name so the results do not depend on the machine's own culture.
        /// </summary>
        private static readonly CultureInfo Us = new("en-US");
        private static readonly CultureInfo Gb = new("en-GB");
        private static readonly CultureInfo Fr = new("fr-FR");

        /// <summary>
        /// Widens the boxed result to double so assertions can compare with a precision.
        /// </summary>
        private static double Num(IModelValueConverter c, object value, CultureInfo culture) =>
            System.Convert.ToDouble(c.Convert(value, typeof(double), null, culture));

        [Fact]
        public void UnitConvertersFollowTheCulture()
        {
            // 100 km/h shows as about 62.137 in en-US, while fr-FR keeps the value unchanged.
            Assert.Equal(62.137, Num(new SpeedConverter(), 100.0, Us), 3);
            Assert.Equal(100.0, Num(new SpeedConverter(), 100.0, Fr));
            // en-GB uses MPH for speed even though it keeps Celsius for temperature.
            Assert.Equal(("MPH", "km/h"), (new SpeedConverter().GetUnit(Gb), new SpeedConverter().GetUnit(Fr)));
            // ConvertToKm goes the other way: 60 becomes about 96.56.
            Assert.Equal(96.56, System.Convert.ToDouble(new SpeedConverter().ConvertToKm(60.0, null, null, Us)), 2);

            // Only en-US shows Fahrenheit; en-GB keeps Celsius.
            Assert.Equal(68.0, Num(new TemperatureConverter(), 20.0, Us));
            Assert.Equal((20.0, "°C"), (Num(new TemperatureConverter(), 20.0, Gb), new TemperatureConverter().GetUnit(Gb)));

            Assert.Equal(1.0, Num(new MeasurementConverter(), 25.4, Us), 3);
            Assert.Equal("in.", new MeasurementConverter().GetUnit(Us));
            // en-GB converts distance, so 16.09344 becomes 10.
            Assert.Equal(10.0, Num(new DistanceConverter(), 16.09344, Gb), 6);
            Assert.Equal("km", new DistanceConverter().GetUnit(Fr));
            Assert.Null(new SpeedConverter().Convert(null, null, null, Us));

            // The event distance is metres shown in the big unit of the current culture.
            ModelTestSupport.InCulture("fr-FR", () =>
            {
                // 1500 metres becomes 1.5 with three decimals. The expected text is formatted in
                // the same culture because fr-FR uses a comma as its decimal separator.
                Assert.Equal(1.5.ToString("F3"), new DistanceEventConverter().Convert(1500u, null, null, CultureInfo.CurrentCulture));
                Assert.Equal("km", new DistanceEventConverter().GetUnit(CultureInfo.CurrentCulture));
            });
            ModelTestSupport.InCulture("en-US", () => Assert.Equal("mi", new DistanceEventConverter().GetUnit(CultureInfo.CurrentCulture)));
        }

        [Fact]
        public void DisplayConvertersFormatTheRawValue()
        {
            Assert.Equal("0AFF", new BinaryConverter().Convert(new byte[] { 0x0A, 0xFF }, null, null, Us));
            Assert.Null(new BinaryConverter().Convert(5, null, null, Us));

            var utc = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Unspecified);
            // An Unspecified time is treated as UTC and shown in local time, so the expected value
            // depends on the test machine's time zone.
            Assert.Equal(DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime(), new DateTimeConverter().Convert(utc, null, null, Us));

            Assert.Equal("NE 045°", new BearingToDeviceDirectionConverter().Convert(45u, null, null, Us));
            // A bearing above 360 gives empty text, and so does a signed int instead of a uint.
            Assert.Equal(string.Empty, new BearingToDeviceDirectionConverter().Convert(361u, null, null, Us));
            Assert.Equal(string.Empty, new BearingToDeviceDirectionConverter().Convert(45, null, null, Us));

            Assert.Equal(EnumTranslator.LocalizeDeviceState(DeviceState.OpenDoor), new StatusConverter().Convert(DeviceState.OpenDoor, null, null, Us));
            Assert.Null(new StatusConverter().Convert("x", null, null, Us));
            Assert.Throws<NotSupportedException>(() => new StatusConverter().GetUnit(Us));

            // A valid mile post passes through, a negative one shows as empty, and input that is
            // not a float comes back unchanged.
            Assert.Equal(12.5, new MilePostLogConverter().Convert(12.5f, null, null, Us));
            Assert.Equal(string.Empty, new MilePostLogConverter().Convert(-1f, null, null, Us));
            Assert.Equal("x", new MilePostLogConverter().Convert("x", null, null, Us));
        }
    }
}
