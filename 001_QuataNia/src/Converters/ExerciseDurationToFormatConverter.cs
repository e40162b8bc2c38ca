using System;
using System.Globalization;
using QuataNia.Resx;
using Xamarin.Forms;

namespace QuataNia.Converters
{
    /// <summary>
    /// A duration in seconds as whole minutes, rounded up: 90 gives "2 minutes". Anything that is
    /// not a number gives an empty text.
    /// </summary>
    public class ExerciseDurationToFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !double.TryParse(value.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out double seconds))
                return string.Empty;

            return $"{Math.Ceiling(seconds / 60)} {AppResources.ExerciseDurationFormatLabel}";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
