// Stand-in for the Plugin.CurrentActivity package: holds the activity the app runs in.
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; }
        Context AppContext { get; }
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        private sealed class CurrentActivityImplementation : ICurrentActivity
        {
            public Activity Activity { get; private set; }

            public Context AppContext => Activity?.ApplicationContext ?? Application.Context;

            /// <summary>
            /// Keeps only this activity, while the package's Init also tracks later activities
            /// through lifecycle callbacks.
            /// </summary>
            public void Init(Activity activity, Bundle bundle) => Activity = activity;
        }
    }
}
