// Stand-in for the Android side of the Com.Airbnb.Xamarin.Forms.Lottie package: the renderer init
// MainActivity calls. No Lottie view is used by the app's code.
namespace Lottie.Forms.Droid
{
    public static class AnimationViewRenderer
    {
        public static void Init()
        {
        }
    }
}
