/*
 * Checks small model helpers without a server: LogValue wrapping, weather text parsing, VMS right
 * bits, and GPS tolerance defaults. Each culture case runs inside InCulture, so the previous
 * culture comes back afterwards.
 */
using BelteDex.JamLogic.Model;
using BelteDex.JamLogic.Model.Constants;
using BelteDex.JamLogic.Model.Security.Rights;
using BelteDex.Utilities;

namespace BelteDex.Tests.Model
{
    public class ValueAndParserTests
    {
        [Fact]
        public void LogValueWrapsSupportedTypesAndRejectsOthers()
        {
            // GetLogValue picks the wrapper from the argument's runtime type. A uint gives
            // LogValue<uint>, a string gives LogValue<string>, and a Pair is kept as the same
            // instance.
            Assert.Equal(5u, Assert.IsType<LogValue<uint>>(LogValue<object>.GetLogValue(5u)).Value);
            Assert.Equal("a", Assert.IsType<LogValue<string>>(LogValue<object>.GetLogValue("a")).Value);
            var pair = new Pair<float, float>(1, 2);
            Assert.Same(pair, Assert.IsType<LogValue<Pair<float, float>>>(LogValue<object>.GetLogValue(pair)).Value);
            // A double and a null get no wrapper and throw InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => LogValue<object>.GetLogValue(2.5));
            Assert.Throws<InvalidOperationException>(() => LogValue<object>.GetLogValue(null));
        }

        [Fact]
        public void WeatherTextParsersTrimAndIgnoreCase()
        {
            Assert.Equal(SurfaceCondition.WetBelowFreezing, SurfaceConditionParser.Parse("  Wet Below Freezing "));
            // Unknown text maps to Unset instead of throwing. Only null throws, as a
            // NullReferenceException.
            Assert.Equal(SurfaceCondition.Unset, SurfaceConditionParser.Parse("absorption"));
            Assert.Equal(PrecipitationType.FreezingRain, PrecipitationTypeParser.Parse("FREEZING RAIN"));
            Assert.Equal(PrecipitationIntensity.Heavy, PrecipitationIntensityParser.Parse("heavy"));
            Assert.Equal(PrecipitationIntensity.Unset, PrecipitationIntensityParser.Parse("torrential"));
            Assert.Throws<NullReferenceException>(() => SurfaceConditionParser.Parse(null));
        }

        [Fact]
        public void VmsRightsGrantOnlyTheirOwnBits()
        {
            Assert.False(VmsRights.ControlParams.HasFlag(VmsRights.SetAllLocalUserAccounts));
            Assert.False(VmsRights.SetAllLocalUserAccounts.HasFlag(VmsRights.ControlParams));
            // HasFlag given an OR of two flags is true only if every bit of both is set, so
            // AllWithoutDbs must hold both rights.
            Assert.True(VmsRights.AllWithoutDbs.HasFlag(VmsRights.SetAllLocalUserAccounts | VmsRights.ControlParams));
        }

        [Fact]
        public void GpsToleranceDefaultsFollowTheCulture()
        {
            ModelTestSupport.InCulture("en-US", () =>
            {
                // en-US gives feet: 100 for the fixed tolerance and 500 for the mobile one. Each
                // is compared to three decimal places.
                Assert.Equal(100f, PushDeviceConstants.GetDefaultGpsTolerence().Feet.Value, 3);
                Assert.Equal(500f, PushDeviceConstants.GetDefaultMobileWzGpsTolerence().Feet.Value, 3);
            });
            // en-GB and the neutral en also give 100 feet. The French cultures give metres
            // instead: 30 for the fixed tolerance and 150 for the mobile one.
            ModelTestSupport.InCulture("en-GB", () => Assert.Equal(100f, PushDeviceConstants.GetDefaultGpsTolerence().Feet.Value, 3));
            ModelTestSupport.InCulture("en", () => Assert.Equal(100f, PushDeviceConstants.GetDefaultGpsTolerence().Feet.Value, 3));
            ModelTestSupport.InCulture("fr-CA", () =>
            {
                Assert.Equal(30f, PushDeviceConstants.GetDefaultGpsTolerence().Metres);
                Assert.Equal(150f, PushDeviceConstants.GetDefaultMobileWzGpsTolerence().Metres);
            });
            ModelTestSupport.InCulture("fr", () => Assert.Equal(30f, PushDeviceConstants.GetDefaultGpsTolerence().Metres));
            ModelTestSupport.InCulture("", () => Assert.Equal(150f, PushDeviceConstants.GetDefaultMobileWzGpsTolerence().Metres)); // the invariant culture has no region
        }
    }
}
