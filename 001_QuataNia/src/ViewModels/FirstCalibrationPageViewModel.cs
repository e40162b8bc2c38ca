/*
 * Drives a two-slide walkthrough for the first calibration. The first slide's button moves to
 * slide two. The second slide's button opens the calibration popup with CalibrationPopupCallback,
 * and that callback closes the popup and goes to the tabbed page with the office coach cards tab
 * selected. SlidePosition and PreviousPosition track which slide is marked current, so after each
 * move only one slide has IsCurrent set. Video names depend on the platform: Android gets a
 * resource name, and iOS a file name ending in mp4.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Views;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.ViewModels
{
    public class FirstCalibrationPageViewModel : BaseViewModel
    {
        #region Properties
        [Reactive]
        public ReactiveCommand<Unit, Unit> BackButtonCommand { get; set; }
        
        [Reactive]
        public ReactiveCommand<Unit, Unit> FirstSlideCommand { get; set; }
        
        [Reactive]
        public ReactiveCommand<Unit, Unit> SecondSlideCommand { get; set; }
        
        [Reactive]
        public ReactiveCommand<object, Unit> CalibrationPopupCallback { get; set; }
        
        [Reactive]
        public ObservableCollection<FirstCalibrationSlide> Slides { get; set; }
        
        /// <summary>
        /// Index into Slides; it must stay within the two entries, or Handle_PositionSelected
        /// throws.
        /// </summary>
        [Reactive]
        public int SlidePosition { get; set; }
        
        [Reactive]
        public int PreviousPosition { get; set; }

        /// <summary>
        /// For example, a screen 360 units wide gives 360 / 1.77 ≈ 203.4.
        /// </summary>
        public double HeightVideo => GetVideoContentHeight();

        public string Slide1VideoUrl
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android: return "attach_clip";
                    case Device.iOS: return "attach_clip.mp4";
                    // Other platforms get an empty name.
                    default: return string.Empty;
                }
            }
        }

        public string Slide2VideoUrl
        {
            get
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android: return "calibrate_clip";
                    case Device.iOS: return "calibrate_clip.mp4";
                    default: return string.Empty;
                }
            }
        }
        #endregion
        
        public FirstCalibrationPageViewModel()
        {
            BackButtonCommand = ReactiveCommand.CreateFromTask(Handle_BackButtonCommand);
            FirstSlideCommand = ReactiveCommand.Create(Handle_FirstSlideCommand);
            SecondSlideCommand = ReactiveCommand.Create(Handle_SecondSlideCommand);
            CalibrationPopupCallback = ReactiveCommand.CreateFromTask<object>(Handle_CloseCalibrationPopup);
            
            // Both slides start active; IsCurrent changes only through Handle_PositionSelected.
            Slides = new ObservableCollection<FirstCalibrationSlide>
            {
                new FirstCalibrationSlide
                {
                    Description = AppResources.CalibrationSlide1,
                    ButtonTitle = AppResources.ContinueUpperCase,
                    VideoUrl = Slide1VideoUrl,
                    ButtonCommand = FirstSlideCommand,
                    IsActive = true,
                },
                new FirstCalibrationSlide
                {
                    Description = AppResources.CalibrationSlide2,
                    ButtonTitle = AppResources.CoachMessageOfcCalibrationRequiredButton,
                    VideoUrl = Slide2VideoUrl,
                    ButtonCommand = SecondSlideCommand,
                    IsActive = true,
                }
            };
        }

        private void Handle_FirstSlideCommand()
        {
            // Moving from 0 to 1: Handle_PositionSelected clears slide 0's IsCurrent, sets slide
            // 1's and stores 1 as the previous position.
            SlidePosition = 1;
            Handle_PositionSelected();
        }

        private void Handle_SecondSlideCommand()
        {
            // Passes no parameters; the popup's result comes back through
            // CalibrationPopupCallback.
            PopUpNavigationService.ShowPopUp(typeof(CalibrationPopup), typeof(CalibrationPopupViewModel), null, CalibrationPopupCallback);
        }

        private double GetVideoContentHeight()
        {
            return DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density / 1.77;
        }
        
        /// <summary>
        /// Clears the old slide's flag before setting the new one, so when both indices are equal
        /// the slide stays current.
        /// </summary>
        public void Handle_PositionSelected()
        {
            Slides[PreviousPosition].IsCurrent = false;
            Slides[SlidePosition].IsCurrent = true;
            PreviousPosition = SlidePosition;
        }
        
        private async Task Handle_CloseCalibrationPopup(object result)
        {
            // The result value is not used: the popup closes and navigation runs whether or not
            // calibration finished.
            PopUpNavigationService.ClosePopUp();
            NavigationParameters navigationParameters = new NavigationParameters();
            // Tabs for the coach cards and exercise overview view models, with coach cards shown
            // first.
            navigationParameters.CreateTabs(typeof(OfficeCoachCardsPageViewModel), typeof(ExerciseOverviewPageViewModel));
            navigationParameters.SelectTab(typeof(OfficeCoachCardsPageViewModel));
            await NavigationService.Navigate<AppTabbedPageViewModel>(navigationParameters);
        }
        
        private async Task Handle_BackButtonCommand()
        {
            // The navigation service is cast to IViewStackService to go back; the cast throws if
            // the registered service does not implement it.
            await ((IViewStackService)NavigationService).GoBack();
        }
    }
}
