/*
 * Defines a snack bar variant preset with white text, a fixed hex background colour and a warning
 * icon.
 */
namespace QuataNia.Controls
{
    public class OfflineBanner : SnackBar
    {
        public OfflineBanner()
        {
            this.TextColor = Xamarin.Forms.Color.White;
            this.BackgroundColor = Xamarin.Forms.Color.FromHex("#FB6350");
            this.Icon = "warning_triangle_offline.svg";
        }
    }
}
