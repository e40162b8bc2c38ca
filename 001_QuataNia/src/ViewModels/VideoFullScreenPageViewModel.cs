/*
 * Shows a video full screen in landscape. Arriving on the page takes the video URL from the
 * navigation parameters, switches on full-screen playback and rotates to landscape. Leaving the
 * page by any route switches both flags off, and the back command rotates to portrait before
 * navigating back.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Common.Enums;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    public class VideoFullScreenPageViewModel : BaseViewModel
    {
        private IOrientationService _orientationService;

        [Reactive]
        public string VideoSource { get; set; }

        [Reactive]
        public bool PlayVideo { get; set; }

        [Reactive]
        public bool FullScreen { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> BackCommand { get; set; }

        public VideoFullScreenPageViewModel(IOrientationService orientationService)
        {
            _orientationService = orientationService;
            BackCommand = ReactiveCommand.CreateFromTask(CloseVideoView);
        }

        private void RotateToPortrate()
        {
            _orientationService.RotateToPortrait();
        }

        internal async Task CloseVideoView()
        {
            // The rotation runs before navigating back, so the device is already in portrait when
            // the previous page appears.
            RotateToPortrate();
            await NavigationService.GoBack();
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            // Because the flags are cleared here, playback stops even when the page is left
            // without going through CloseVideoView.
            FullScreen = false;
            PlayVideo = false;

            return base.WhenNavigatedFrom(parameters);
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // A missing, non-string or empty URL leaves VideoSource unchanged, so whatever source
            // was set before stays in place.
            if (parameters[DataKey.VideoUrl] is string url && !string.IsNullOrEmpty(url))
            {
                VideoSource = url;
            }

            FullScreen = true;
            PlayVideo = true;
            _orientationService.RotateToLandscape();
            return base.WhenNavigatedTo(parameters);
        }
    }
}
