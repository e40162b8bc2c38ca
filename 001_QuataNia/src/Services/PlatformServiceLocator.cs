using System;
using Splat;
using Xamarin.Forms;

namespace QuataNia.Services
{
    /// <summary>
    /// Finds a service the platform head registered, in the app container (Splat) or with
    /// Xamarin.Forms' DependencyService. Returns null when there is none, also before
    /// Xamarin.Forms is initialised.
    /// </summary>
    internal static class PlatformServiceLocator
    {
        public static T Get<T>() where T : class
        {
            var service = Locator.Current.GetService<T>();
            if (service != null)
                return service;

            try
            {
                return DependencyService.Get<T>();
            }
            catch (InvalidOperationException)
            {
                // DependencyService needs Forms.Init to have run.
                return null;
            }
        }
    }
}
