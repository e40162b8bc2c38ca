/*
 * Builds the local file path of the user manual and gives the page a command that navigates back.
 * The path is rebuilt each time the page is navigated to.
 */
using System;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class UserManualWebViewPageViewModel : BaseViewModel
    {
        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        [Reactive]
        public string Url { get; set; }

        public UserManualWebViewPageViewModel()
        {
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => { await NavigationService.GoBack(); });
        }

        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            // Only the file name of the manual URL is kept and joined to the platform root
            // directory; for example, a URL ending in /docs/manual.pdf gives RootPath/manual.pdf.
            Url = Path.Combine(DependencyService.Get<IRootDirectoryPath>().RootPath, Path.GetFileName(new Uri(Urls.UserManual).LocalPath));
            return base.WhenNavigatingTo(parameters);
        }
    }
}
