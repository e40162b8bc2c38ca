using System;
using QuataNia.Common.Enums;
using QuataNia.ViewModels;
using ReactiveUI;
using Sextant;
using Splat;
using Xamarin.Forms;

namespace QuataNia.Views
{
    public partial class CompensatoryExercisePage : BasePage<CompensatoryExercisePageViewModel>
    {
        public CompensatoryExercisePage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        /// <summary>
        /// HintsList raises no change; the view model sets it just before the recommended list,
        /// which does, so the hints are read again then.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            var viewModel = ViewModel;
            viewModel?.WhenAnyValue(x => x.RecommendedExercisesList)
                .Subscribe(_ => BindableLayout.SetItemsSource(HintsView, viewModel.HintsList));
        }

        private void OnFullScreenTapped(object sender, EventArgs e)
        {
            var video = ViewModel?.ExerciseModel?.VideoPortrait;
            if (string.IsNullOrEmpty(video)) return;
            Locator.Current.GetService<INavigationService>()
                .Navigate<VideoFullScreenPageViewModel>(new NavigationParameters { { DataKey.VideoUrl, video } });
        }
    }
}
