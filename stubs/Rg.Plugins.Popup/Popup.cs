// Stand-in for the Rg.Plugins.Popup package: PopupPage, the popup stack above the app's pages
// (PopupNavigation.Instance) and the Android-side Popup.Init / Popup.SendBackPressed. A popup is shown through
// the platform: its renderer is made with the context Init was given, and let go of when the popup closes.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page);
        Task PopAsync();
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupNavigationImpl();
    }

    // The last page in the list is the one on top. A popup joins the app's element tree (so app resources
    // resolve) while it is shown.
    internal class PopupNavigationImpl : IPopupNavigation
    {
        private readonly List<PopupPage> pages = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => pages.ToArray();

        public Task PushAsync(PopupPage page)
        {
            if (pages.Contains(page)) throw new InvalidOperationException("The popup is already shown");
            pages.Add(page);
            page.Parent = Application.Current;
            Xamarin.Forms.Platform.Android.Platform.CreateRendererWithContext(page, Popup.Context);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync()
        {
            if (pages.Count == 0) throw new InvalidOperationException("No popup to pop");
            Remove(pages[pages.Count - 1]);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            while (pages.Count > 0) Remove(pages[pages.Count - 1]);
            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page)
        {
            if (!pages.Contains(page)) throw new InvalidOperationException("The popup is not shown");
            Remove(page);
            return Task.CompletedTask;
        }

        private void Remove(PopupPage page)
        {
            pages.Remove(page);
            page.SendDisappearing();
            Xamarin.Forms.Platform.Android.Platform.GetRenderer(page)?.Dispose();
            page.Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        internal static Android.Content.Context Context { get; private set; }

        public static void Init(Android.Content.Context context, Android.OS.Bundle bundle) => Context = context;

        // While a popup is open, the one on top gets the back press (its OnBackButtonPressed) and the answer is true (the
        // caller then pops what is still open); otherwise the normal back action runs.
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var popups = Services.PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                popups[popups.Count - 1].SendBackButtonPressed();
                return true;
            }
            backPressedHandler?.Invoke();
            return false;
        }
    }
}
