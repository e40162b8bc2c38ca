using System;
using System.Reactive;
using QuataNia.Common.Enums;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// A web page shown as it is (the legal pages the register form links to, the clip shop):
    /// DataKey.Url is a full address or a path on the base URL.
    /// </summary>
    public class SimpleWebViewPageViewModel : BaseViewModel
    {
        [Reactive]
        public UrlWebViewSource Url { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        public SimpleWebViewPageViewModel()
        {
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.GoBack());
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            if (parameters[DataKey.Url] is string url && url.Length > 0)
            {
                Url = new UrlWebViewSource
                {
                    Url = url.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? url : Urls.BaseUrl + url
                };
            }
            return base.WhenNavigatedTo(parameters);
        }
    }
}
