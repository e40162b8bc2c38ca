// Stand-in for the Toasts.Forms.Plugin package (Plugin.Toasts): the Android notificator type MainActivity
// registers in DependencyService. Nothing in the app shows a toast through it.
namespace Plugin.Toasts
{
    public class ToastNotification
    {
    }
}
