/*
 * Contract for status bar style: dark with a color, light with an optional gray background, hide
 * and show.
 */
using Xamarin.Forms;

namespace QuataNia.Services.Interfaces
{
    public interface IStatusBarStyleManager
    {
        void SetDarkTheme(Color color);

        void SetLightTheme(bool isGrayBackground = false);

        void HideStatusBar();

        void ShowStatusBar();
    }
}
