using Xamarin.Forms;

namespace QuataNia.Converters
{
    /// <summary>
    /// Text colour of a program or module row: grey once it is finished, dark while it is not.
    /// </summary>
    public class FinishedTextColorConverter : BoolToValueConverter<Color>
    {
        public FinishedTextColorConverter() : base(Color.FromHex("#7F7F7F"), Color.FromHex("#313435"))
        {
        }
    }
}
