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
        public void BoolConvertersPickTheTrueValueOnlyForTrue()
        {
            Assert.Equal(false, Convert(new NegateBooleanConverter(), true));
            Assert.Equal(true, Convert(new NegateBooleanConverter(), null));
            Assert.Equal(true, new NegateBooleanConverter().ConvertBack(false, typeof(bool), null, CultureInfo.InvariantCulture));
            Assert.Equal("favorite_active.svg", Convert(new IsFavoriteIconConverter(), true));
            Assert.Equal(Color.FromHex("#D9D9D9"), Convert(new DisableColorConverter(), false));
        }

        [Fact]
        public void EmptyStringConvertersTellTextFromNoText()
        {
            Assert.Equal(true, Convert(new EmptyStringToBoolConverter(), "photo.png"));
            Assert.Equal(false, Convert(new EmptyStringToBoolConverter(), ""));
            Assert.Equal(true, Convert(new EmptyStringToBoolReverseConverter(), null));
        }

        [Fact]
        public void DurationIsShownInWholeMinutesRoundedUp()
        {
            Assert.Equal("2 minutes", Convert(new ExerciseDurationToFormatConverter(), 90));
            Assert.Equal(string.Empty, Convert(new ExerciseDurationToFormatConverter(), null));
        }
    }
}
