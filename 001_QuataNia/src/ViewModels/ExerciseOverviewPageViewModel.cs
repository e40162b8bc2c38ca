using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Common.Enums;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    /// <summary>
    /// The exercises tab: favourites, the sensor exercises and the categories of compensatory
    /// exercises, all from the stored exercise catalogue (downloaded once when none is stored).
    /// </summary>
    public class ExerciseOverviewPageViewModel : BaseViewModel
    {
        private const int SensorExerciseType = 0;
        private const int CompensatoryExerciseType = 1;
        private const int UprightChallengeMinutes = 1;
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
        private readonly HashSet<ExerciseListItem> _watched = new HashSet<ExerciseListItem>();
        private bool _isClipConnected;

        [Reactive] public List<HabitVM> Favorites { get; set; }

        [Reactive] public List<HabitVM> SensorExercises { get; set; }

        [Reactive] public List<HabitVM> CompensatoryCategories { get; set; }

        [Reactive] public bool ClipNotConnectedSnackbarVisible { get; set; }

        [Reactive] public ReactiveCommand<HabitVM, Unit> NavigateToCategoryCommand { get; set; }

        public ExerciseOverviewPageViewModel(IDataService dataService, INetworkService networkService,
            IClipService clipService, IBleDataService bleDataService)
        {
            _dataService = dataService;
            _networkService = networkService;

            _isClipConnected = bleDataService.IsClipLastStatusConnected();
            clipService.ClipConnectionStatusChanged.Subscribe(isConnected => _isClipConnected = isConnected);

            NavigateToCategoryCommand = ReactiveCommand.CreateFromTask<HabitVM>(NavigateToCategory);

            Observable.FromAsync(DownloadExercisesIfNoneStored)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(StoreAndShowExercises);
        }

        private async Task<List<ExerciseListItem>> DownloadExercisesIfNoneStored() =>
            _dataService.GetInstance().All<ExerciseListItem>().Any() ? null : await _networkService.GetExerciseList();

        private void StoreAndShowExercises(List<ExerciseListItem> downloaded)
        {
            if (downloaded != null)
            {
                var realm = _dataService.GetInstance();
                realm.Write(() => downloaded.ForEach(exercise => realm.Add(exercise, true)));
            }
            ShowExercises();
        }

        private void ShowExercises()
        {
            var exercises = _dataService.GetInstance().All<ExerciseListItem>().ToList();
            // A favourite toggled on any page changes the stored object, which refreshes the lists.
            foreach (var exercise in exercises.Where(_watched.Add))
            {
                exercise.PropertyChanged += OnExerciseChanged;
            }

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

        private void OnExerciseChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ExerciseListItem.IsFavorite))
            {
                ShowExercises();
            }
        }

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
                    await NavigationService.Navigate<BackwardStretchingChallengePageViewModel>();
                    break;
            }
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            CrossFirebaseAnalytics.Current.SetCurrentScreen(AnalyticsEventId.Exercise.ExercisePage,
                nameof(ExerciseOverviewPageViewModel));
            return base.WhenNavigatedTo(parameters);
        }
    }
}
