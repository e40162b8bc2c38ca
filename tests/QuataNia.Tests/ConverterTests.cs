/*
 * Calls a value converter as a binding would, with the invariant culture and no parameter, and
 * checks its text.
 */
using System.Globalization;
using QuataNia.Converters;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    public class ConverterTests
    {
        private static object Convert(IValueConverter converter, object value) =>
            converter.Convert(value, typeof(object), null, CultureInfo.InvariantCulture);

        [Fact]
        public void DurationIsShownInWholeMinutesRoundedUp()
        {
            // 90 seconds are 1.5 minutes, which round up to 2; null gives an empty string.
            Assert.Equal("2 minutes", Convert(new ExerciseDurationToFormatConverter(), 90));
            Assert.Equal(string.Empty, Convert(new ExerciseDurationToFormatConverter(), null));
        }
    }
}
