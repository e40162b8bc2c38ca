// Stand-in for Xamarin.Forms.Platform.Android (Forms, ExportRendererAttribute, FormsAppCompatActivity):
// Forms.Init installs this machine's platform (AndroidPlatformServices, the device info, the system resources)
// and registers every exported renderer, effect and dependency; LoadApplication makes the app the current one
// and shows its main page: the page's renderer is made with the activity as context, anew for each main page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AContext = Android.Content.Context;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(Xamarin.Forms.Platform.Android.WebViewRenderer))]
[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ListView), typeof(Xamarin.Forms.Platform.Android.ListViewRenderer))]

namespace Xamarin.Forms
{
    public static class Forms
    {
        private static readonly List<string> Flags = new List<string>();

        public static bool IsInitialized { get; private set; }

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static AContext Context { get; private set; }

        // Also after Init, so that an activity can be created again in the same process (the tests do).
        public static void SetFlags(params string[] flags)
        {
            foreach (var flag in flags)
                if (!Flags.Contains(flag))
                    Flags.Add(flag);
            Device.SetFlags(Flags.ToArray());
        }

        public static void Init(AContext activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            RegisterDependencies();
            IsInitialized = true;
        }

        // DependencyService reads the [assembly: Dependency] attributes only once, on its first use; when that came
        // before the app's assemblies were loaded, they are registered here.
        private static void RegisterDependencies()
        {
            var register = typeof(DependencyService).GetMethods().Single(m => m.Name == nameof(DependencyService.Register) && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 0);
            foreach (var assembly in Device.GetAssemblies())
                foreach (var attribute in assembly.GetCustomAttributesData().Where(a => a.AttributeType == typeof(DependencyAttribute)))
                    register.MakeGenericMethod((Type)attribute.ConstructorArguments[0].Value).Invoke(null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private Application _application;
        private IVisualElementRenderer _page;
        private bool _started;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Application.Current = application;
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    ShowMainPage();
            };
            ShowMainPage();
        }

        private void ShowMainPage()
        {
            _page?.Dispose();
            _page = _application.MainPage == null ? null : Platform.CreateRendererWithContext(_application.MainPage, this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started)
                _application?.SendResume();
            else
                _application?.SendStart();
            _started = true;
        }

        // The page on top handles back first (pops its navigation); only then does the activity close.
        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() == true)
                return;
            base.OnBackPressed();
        }
    }
}
