/*
 * Shows one exercise read from the Realm database by id, with its hints and a list of other
 * exercises of the same type and pool, and lets the user toggle its favorite flag, open a
 * recommended exercise or go back. Navigation drives loading: an "Id" parameter picks the
 * exercise, and otherwise the stored ExerciseId is reused. Loading is queued to the main thread,
 * so the properties change after SetCurrentExercise returns. The screen is kept awake while the
 * page is shown and released when it is left.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;
using System.Linq;
using Realms;
using QuataNia.Model.API.Responses;
using Xamarin.Essentials;
using static QuataNia.Constants;
using ReactiveUI.Validation.Extensions;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using QuataNia.Model.Helpers;
using QuataNia.Services.Impl.Firebase;

namespace QuataNia.ViewModels
{
    public class CompensatoryExercisePageViewModel : BaseViewModel
    {
            private readonly IDataService _dataService;
        private readonly IInfrastructureMessageService _infrastructureMessageService;
        private readonly IClipService _clipService;
        private IAppState _appState ;


        /// <summary>
        /// Resolved through DependencyService on every access and may be null, which is why each
        /// call uses the null-conditional operator.
        /// </summary>
        private IWindowService WindowService { get => DependencyService.Get<IWindowService>(); }

        
        [Reactive] public ExerciseListItem ExerciseModel { get; set; }




        [Reactive] public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }
        [Reactive] public ReactiveCommand<Unit, Unit> SetFavoriteCommand { get; set; }
        [Reactive] public ReactiveCommand<ExerciseListItem, Unit> NavigateToExerciseCommand { get; set; }
        public string NavBarTitle { get; set; }
        public List<ChallengeHint> HintsList { get; set; }

        [Reactive] public string ExerciseId { get; set; }


        [Reactive]
        public List<ExerciseListItem> RecommendedExercisesList { get; set; }

        public CompensatoryExercisePageViewModel(IDataService dataService, IInfrastructureMessageService infrastructureMessageService, IClipService clipService)
        {
            _dataService = dataService;
            _infrastructureMessageService = infrastructureMessageService;
            _clipService = clipService;
           

            // The cast throws InvalidCastException if the running Application does not implement
            // IAppState.
            _appState =(IAppState) Application.Current;

            GoBackCommand = ReactiveCommand.CreateFromTask( async () =>
            {
                await NavigationService.GoBack(null);
                return Unit.Default;
            });
            NavigateToExerciseCommand = ReactiveCommand.CreateFromTask<ExerciseListItem>(NavigateToExercise);
            RecommendedExercisesList = new List<ExerciseListItem>();
            HintsList = new List<ChallengeHint>();

            SetFavoriteCommand = ReactiveCommand.Create(SetFavorite);
        }

        private void SetFavorite()
        {
            // Realm only allows changes to a managed object inside a write transaction, so the
            // flip runs in Realm.Write, and ExerciseModel must already be loaded.
            ExerciseModel.Realm.Write(() => {
                ExerciseModel.IsFavorite = !ExerciseModel.IsFavorite;
            });
        }

        private async Task NavigateToExercise(ExerciseListItem exercise) {
            // Only exercises whose ExerciseType is 1 are opened in place; any other type is
            // ignored.
            if (exercise.ExerciseType.Equals(1))
            {
                SetCurrentExercise(exercise.Id);
            }
        }

        private void SetCurrentExercise(string Id)
        {
            try
            {
                // The loading steps run later on the main thread, so bound properties are updated
                // on the UI thread.
                Device.BeginInvokeOnMainThread(() => {

                ExerciseId = Id;
                
                var realm = _dataService.GetInstance();

                // get Exercise from DB
                ExerciseModel = realm.Find<ExerciseListItem>(ExerciseId);

                    NavBarTitle = ExerciseModel.Name;

                    RecommendedExercisesList.Clear();
                    HintsList.Clear();
                    // HintsList is replaced with a new list copied from the exercise's hints.
                    HintsList = ExerciseModel.Hints.ToList();
                // For an exercise of type 1 in pool 3, this keeps every other type 1, pool 3
                // exercise and leaves out the current one by Id.
                RecommendedExercisesList = _dataService.GetInstance().All<ExerciseListItem>().Where(x => x.ExerciseType == ExerciseModel.ExerciseType && x.ExercisePool == ExerciseModel.ExercisePool && x.Id != ExerciseModel.Id).ToList();
                });
            }
            catch (Exception)
            {
            }
        }

       
        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            WindowService?.KeepScreenOn(false);
            return base.WhenNavigatedFrom(parameters);
        }

        public override IObservable<Unit> WhenNavigatedTo(INavigationParameters parameters)
        {
            // Expires the current coach message and publishes message 0 to the clip service's
            // coach message stream.
            if (parameters!= null && parameters.ContainsKey("MessageExpire"))
            {
                _infrastructureMessageService.ForceMessageExpiration();
                _clipService.CoachMessageChanged.OnNext(_infrastructureMessageService.GetCurrentMessageById(0));
            }   

            if (parameters != null && parameters.ContainsKey("Id"))
            {
                SetCurrentExercise(parameters["Id"].ToString());
            }
            else
            {
                // With neither an "Id" parameter nor a stored id there is nothing to show, so the
                // error is logged to Crashlytics before being thrown.
                if (string.IsNullOrEmpty(ExerciseId)) {
                    var ex = new ArgumentNullException("parameters['Id']");
                    CrossFirebaseCrashlytics.Current.LogException(ex);
                    throw ex;
                }
                var id = ExerciseId;
                //we are doing this to clear the id variable otherwise this won't get an update if the same exercise is clicked two times in a row (a new navigation with same id wouldn't hit the parameter if)
                ExerciseId = null;

                SetCurrentExercise(id);
            }
            // Paired with KeepScreenOn(false) in WhenNavigatedFrom, so the screen stays on only
            // while this page is shown.
            WindowService?.KeepScreenOn(true);
            return base.WhenNavigatedTo(parameters);
        }

    }
}
