using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// ViewModel for CommunityWebViewPage
    /// </summary>
    public class CommunityWebViewPageViewModel : BaseViewModel
    {
        [Reactive]
        public string Url { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        /// <summary>
        /// Url is set only on navigation, never here.
        /// </summary>
        public CommunityWebViewPageViewModel()
        {
            GoBackCommand = ReactiveCommand.CreateFromTask(GoBack);
        }

        async System.Threading.Tasks.Task GoBack()
        {
            await NavigationService.GoBack();
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // The "url" key must match the one CommunityPageViewModel.OpenLink adds. A null value
            // leaves Url null.
            var url = parameters["url"]?.ToString();
            this.Url = url;

            return base.WhenNavigatedTo(parameters);
        }
    }
}
