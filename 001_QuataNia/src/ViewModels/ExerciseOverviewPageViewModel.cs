using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Plugin.Settings;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using QuataNia.Views;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The exercises tab: favourites, the sensor exercises and the categories of compensatory
    /// exercises, all from the stored exercise catalogue, downloaded anew when the tab is made.
    /// </summary>
    public class ExerciseOverviewPageViewModel : BaseViewModel
    {
        private const int SensorExerciseType = 0;
        private const int CompensatoryExerciseType = 1;
        internal const int UprightChallengeMinutes = 1;
        private static readonly TimeSpan SnackbarTime = TimeSpan.FromSeconds(3);

        /// <summary>
        /// The categories of compensatory exercises, by exercise pool.
        /// </summary>
        private static readonly Dictionary<int, Func<string>> CategoryNames = new Dictionary<int, Func<string>>
        {
            [1] = () => AppResources.Neck,
            [2] = () => AppResources.Shoulder,
            [3] = () => AppResources.LowerBack,
        };

        private readonly IDataService _dataService;
        private readonly INetworkService _networkService;
        private bool _isClipConnected;

        [Reactive] public List<HabitVM> Favorites { get; set; }

        [Reactive] public List<HabitVM> SensorExercises { get; set; }

        [Reactive] public List<HabitVM> CompensatoryCategories { get; set; }

        [Reactive] public bool ClipNotConnectedSnackbarVisible { get; set; }

        [Reactive] public ReactiveCommand<HabitVM, Unit> NavigateToCategoryCommand { get; set; }

        /// <summary>
        /// The answer of the stand-up popup's button: it closes the popup and opens the backward stretching.
        /// </summary>
        public ReactiveCommand<object, Unit> StandUpPopupCallback { get; }

        public ExerciseOverviewPageViewModel(IDataService dataService, INetworkService networkService,
            IClipService clipService, IBleDataService bleDataService)
        {
            _dataService = dataService;
            _networkService = networkService;

            _isClipConnected = bleDataService.IsClipLastStatusConnected();
            clipService.ClipConnectionStatusChanged.Subscribe(isConnected => _isClipConnected = isConnected);

            NavigateToCategoryCommand = ReactiveCommand.CreateFromTask<HabitVM>(NavigateToCategory);
            StandUpPopupCallback = ReactiveCommand.CreateFromTask<object>(async _ =>
            {
                await PopUpNavigationService.ClosePopUp();
                await NavigationService.Navigate<BackwardStretchingChallengePageViewModel>();
            });

            // The stored catalogue shows at once and again when the downloaded one has replaced it.
            ShowExercises();
            Observable.FromAsync(_networkService.GetExerciseList)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(StoreAndShowExercises);
        }

        /// <summary>
        /// Replaces the stored catalogue with the downloaded one (none when offline: the stored one
        /// stays); the favourites are the user's and are kept.
        /// </summary>
        private void StoreAndShowExercises(List<ExerciseListItem> downloaded)
        {
            if (downloaded != null)
            {
                var realm = _dataService.GetInstance();
                var favorites = realm.All<ExerciseListItem>().Where(x => x.IsFavorite).Select(x => x.Id).ToList();
                realm.Write(() =>
                {
                    realm.RemoveAll<ChallengeHint>();
                    realm.RemoveAll<ExerciseListItem>();
                    foreach (var exercise in downloaded)
                    {
                        exercise.IsFavorite = favorites.Contains(exercise.Id);
                        realm.Add(exercise);
                    }
                });
            }
            ShowExercises();
        }

        private void ShowExercises()
        {
            var exercises = _dataService.GetInstance().All<ExerciseListItem>().ToList();
            Favorites = exercises.Where(x => x.IsFavorite).Select(Tile).ToList();
            SensorExercises = exercises.Where(x => x.ExerciseType == SensorExerciseType).Select(Tile).ToList();
            CompensatoryCategories = exercises
                .Where(x => x.ExerciseType == CompensatoryExerciseType && CategoryNames.ContainsKey(x.ExercisePool))
                .GroupBy(x => x.ExercisePool)
                .OrderBy(group => group.Key)
                .Select(group => new HabitVM
                {
                    Name = CategoryNames[group.Key](),
                    Thumbnail = group.First().Thumbnail,
                    ExerciseType = CompensatoryExerciseType,
                    ExercisePool = group.Key,
                })
                .ToList();
        }

        private static HabitVM Tile(ExerciseListItem exercise) => new HabitVM
        {
            Name = exercise.Name,
            Thumbnail = exercise.Thumbnail,
            ExerciseId = exercise.Id,
            ExerciseType = exercise.ExerciseType,
            ExercisePool = exercise.ExercisePool,
        };

        /// <summary>
        /// Opens what a tile stands for: a sensor exercise (only with the clip connected, else the
        /// snackbar asks for it), a compensatory exercise, or a category, which opens on its first
        /// exercise and recommends the others.
        /// </summary>
        private async Task NavigateToCategory(HabitVM habit)
        {
            if (habit.ExerciseType == SensorExerciseType)
            {
                await OpenSensorExercise(habit.ExerciseId);
                return;
            }

            var id = habit.ExerciseId ?? _dataService.GetInstance().All<ExerciseListItem>()
                .First(x => x.ExerciseType == habit.ExerciseType && x.ExercisePool == habit.ExercisePool).Id;
            CrossFirebaseAnalytics.Current.SendEvent(AnalyticsEventId.Exercise.PainCompensatoryExercise, "id", id);
            await NavigationService.Navigate<CompensatoryExercisePageViewModel>(new NavigationParameters { { "Id", id } });
        }

        private async Task OpenSensorExercise(string id)
        {
            if (!_isClipConnected)
            {
                ClipNotConnectedSnackbarVisible = true;
                Observable.Timer(SnackbarTime, RxApp.MainThreadScheduler)
                    .Subscribe(_ => ClipNotConnectedSnackbarVisible = false);
                return;
            }

            switch (id)
            {
                case "postureChallenge":
                    await NavigationService.Navigate<UprightChallengePageViewModel>(
                        new NavigationParameters { { "challengeTime", UprightChallengeMinutes } });
                    break;
                case "backMobilisationChallenge":
                    await NavigationService.Navigate<StretchingChallengePageViewModel>();
                    break;
                case "leaningForwardChallenge":
                    await NavigationService.Navigate<LeaningForwardChallengePageViewModel>();
                    break;
                case "backwardStretchingChallengeCard":
                    // First the popup asking to stand up, unless the user ticked not to see it again.
                    if (CrossSettings.Current.GetValueOrDefault(DataKey.DontShowStandUpPopupAgain, false))
                        await NavigationService.Navigate<BackwardStretchingChallengePageViewModel>();
                    else
                        await PopUpNavigationService.ShowPopUp(typeof(ChallengeStandUpPopup), typeof(ChallengeStandUpPopupViewModel), null, StandUpPopupCallback);
                    break;
            }
        }

        /// <summary>
        /// The tabs are navigated to again when a page opened from them is left, so a favourite
        /// toggled there shows.
        /// </summary>
        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            ShowExercises();
            CrossFirebaseAnalytics.Current.SetCurrentScreen(AnalyticsEventId.Exercise.ExercisePage,
                nameof(ExerciseOverviewPageViewModel));
            return base.WhenNavigatedTo(parameters);
        }
    }
}
