/*
 * Shows the user's subscription status as an on/off switch and saves it when the user leaves the
 * page. The constructor starts a main-thread fetch that copies the package, period and status into
 * UserProfile and sets the switch from that status. On arrival, the switch takes the in-memory
 * status, or the first stored profile's status if the in-memory one is null. On leaving, the
 * switch is written to the first stored profile as "signed up" or "canceled", and sending the
 * profile is started without being awaited.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using QuataNia.Model;
using QuataNia.Resources.Strings;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace QuataNia.ViewModels
{
    public class UserMembershipPageViewModel : BaseViewModel
    {
        #region -- Private helpers --

        private readonly IUserManagement _userManagement;
        private readonly IDataService _dataService;

        #endregion

        [Reactive]
        public ReactiveCommand<ToggledEventArgs, Unit> ChangeSubscriptionStatusCommand { get; set; }

        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }

        [Reactive]
        public bool IsSubscriptionActive { get; set; }

        private string _userProfileId;
        /// <summary>
        /// The value must not be null, because its Id is read right after it is set.
        /// </summary>
        public UserProfile UserProfile
        {
            get => _userProfile;
            set
            {
                this.RaiseAndSetIfChanged(ref _userProfile, value);
                _userProfileId = _userProfile.Id;
            }
        }

        private UserProfile _userProfile;
        #region -- Constructor --

        public UserMembershipPageViewModel(IUserManagement userManagement, IDataService dataService)
        {
            _userManagement = userManagement;
            _dataService = dataService;

            GoBackCommand = ReactiveCommand.CreateFromTask(BackMethod);
            ChangeSubscriptionStatusCommand = ReactiveCommand.Create<ToggledEventArgs>(OnSubscriptionChanged);

            // Initializing user profile with data 
            UserProfile = new UserProfile();
            // This is async void and not awaited, so the constructor returns before the fetch
            // ends, and the switch can change later.
            UpdateUserProfile();
        }
        #endregion

        #region -- Commands methods --

        private async Task BackMethod()
        {
            await NavigationService.GoBack();
        }
        /// <summary>
        /// Toggling only changes the property; nothing is stored until the page is left.
        /// </summary>
        private void OnSubscriptionChanged(ToggledEventArgs args)
        {
            bool subscriptionStatus = args.Value;
            IsSubscriptionActive = subscriptionStatus;
        }
        #endregion
        private async void UpdateUserProfile()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var userProfile = await _userManagement.GetUserProfile();
                    // If Item2 is null, all four fields become null and the switch turns off.
                    UserProfile.Package = userProfile.Item2?.Package;
                    UserProfile.PeriodStart = userProfile.Item2?.PeriodStart;
                    UserProfile.PeriodEnd = userProfile.Item2?.PeriodEnd;
                    UserProfile.SubStatus = userProfile.Item2?.SubStatus;
                    IsSubscriptionActive = ConvertSubStatusToToggle(UserProfile.SubStatus);
                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
            });
        }

        /// <summary>
        /// Matches the status against two values, ignoring case: "Active" gives true, "canceled"
        /// gives false, and null or empty gives false.
        /// </summary>
        private bool ConvertSubStatusToToggle(string status)
        {
            if (String.IsNullOrEmpty(status)) { return false; }

            string[] validStatuses = { "active", "signed up" };

            return validStatuses.Contains(status.ToLower()) ;
        }
        
        private async Task SendUserProfile()
        {
            await _userManagement.SendUserProfile();
        }

        public override IObservable<Unit> WhenNavigatedFrom(INavigationParameters parameters)
        {
            var realm = _dataService.GetInstance();

            // Only the first stored profile is updated; if there is none, nothing is written, but
            // the send below still starts.
            var profile = realm.All<UserProfile>().FirstOrDefault();

            if (profile != null)
            {
                realm.Write(() =>
                {
                    profile.SubStatus = IsSubscriptionActive ? "signed up" : "canceled";
                });
            }
            
            // Observable.StartAsync starts the send at once, so it runs while the navigation
            // continues and is not awaited.
            Observable.StartAsync(async () =>
            {
                await SendUserProfile();
            });

            return base.WhenNavigatedFrom(parameters);
        }
        public override IObservable<Unit> WhenNavigatingTo(INavigationParameters parameters)
        {
            if (string.IsNullOrEmpty(UserProfile.SubStatus))
            {
                IsSubscriptionActive = false;
            }

            // Until the fetch ends, the switch shows the stored status, which leaving the page keeps.
            IsSubscriptionActive = ConvertSubStatusToToggle(UserProfile.SubStatus ?? _dataService.GetInstance().All<UserProfile>().FirstOrDefault()?.SubStatus);

            return base.WhenNavigatingTo(parameters);
        }
    }
}
