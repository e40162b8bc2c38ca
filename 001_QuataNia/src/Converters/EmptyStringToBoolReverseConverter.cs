using System;
using System.Globalization;

namespace QuataNia.Converters
{
    /// <summary>
    /// True for null or an empty text, false otherwise: shows a placeholder while there is no text.
    /// </summary>
    public class EmptyStringToBoolReverseConverter : EmptyStringToBoolConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(bool)base.Convert(value, targetType, parameter, culture);
        }
    }
}
