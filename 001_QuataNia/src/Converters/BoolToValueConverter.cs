using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuataNia.Converters
{
    /// <summary>
    /// Gives WhenTrue for true and WhenFalse for anything else (false, null, not a bool); back,
    /// a value equal to WhenTrue gives true.
    /// </summary>
    public abstract class BoolToValueConverter<T> : IValueConverter
    {
        protected BoolToValueConverter(T whenTrue, T whenFalse)
        {
            WhenTrue = whenTrue;
            WhenFalse = whenFalse;
        }

        public T WhenTrue { get; }

        public T WhenFalse { get; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? WhenTrue : WhenFalse;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, WhenTrue);
        }
    }
}
