/*
 * Contract for keeping the screen on, navigation bar color and a notch check.
 */
using Xamarin.Forms;

namespace QuataNia.Services.Interfaces
{
    public interface IWindowService
    {
        void KeepScreenOn(bool state);

        void SetWindowNavigationBarColor(Color color, bool isLightNavigationBar = true);

        bool HasNotch();
    }
}
