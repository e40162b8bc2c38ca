using Xamarin.Forms;

namespace QuataNia.Converters
{
    /// <summary>
    /// Text colour of a label that a flag (such as a finished calibration) enables: dark when
    /// true, light grey when false.
    /// </summary>
    public class DisableColorConverter : BoolToValueConverter<Color>
    {
        public DisableColorConverter() : base(Color.FromHex("#313435"), Color.FromHex("#D9D9D9"))
        {
        }
    }
}
