using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuataNia.Converters
{
    /// <summary>
    /// False for null or an empty text, true otherwise: shows a view only when there is text.
    /// </summary>
    public class EmptyStringToBoolConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
