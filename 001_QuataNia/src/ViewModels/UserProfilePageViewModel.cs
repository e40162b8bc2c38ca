/*
 * Backs an editable view of the first UserProfile stored in the local database that
 * _dataService.GetInstance() returns. The setters for birth date, country, weight, height, sex and
 * phone write each picked value straight into that profile inside a database write transaction,
 * mapping picker indexes to stored values. Assigning UserProfile pushes its values back into these
 * setters. InitOldUserProfile takes a snapshot of the fields; ApplyChanges later compares the
 * profile with that snapshot and sends it only when a field differs. Profile picture actions are
 * offered through an action sheet and handed to the media and user management services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Acr.UserDialogs;
using QuataNia.Common;
using QuataNia.Localization;
using QuataNia.Model;
using QuataNia.Resx;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Interfaces;
using Plugin.Permissions.Abstractions;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Sextant;

namespace QuataNia.ViewModels
{
    public class UserProfilePageViewModel : BaseViewModel
    {
        private readonly IUserManagement _userManagement;
        private readonly IDataService _dataService;
        private readonly IMediaFilesService _mediaFilesService;

        /// <summary>
        /// Used as the first row of every picker list and as the stored Sex when the sex index
        /// matches no option.
        /// </summary>
        private const string DefaultPlaceHolder = "-";
        
        private const int DefaultWeightIndexAtList = 0; //0 is defauld item "-"
        private const int DefaultHeightIndexAtList = 0; //0 is defauld item "-"
        
        private const string FemaleKey = "female";
        private const string MaleKey = "male";
        private const string OtherKey = "other";

        /// <summary>
        /// These indexes follow the order of _sexList built in the constructor: placeholder, male,
        /// female, other.
        /// </summary>
        private const int DefaultSexIndex = 0;
        private const int MaleIndex = 1;
        private const int FemaleIndex = 2;
        private const int OtherIndex = 3;

        
        [Reactive]
        public ReactiveCommand<Unit, Unit> EditImageCommand { get; set; }
        [Reactive]
        public ReactiveCommand<Unit, Unit> GoBackCommand { get; set; }
        [Reactive]
        public new string GenderPlaceHolder { get; set; }
        [Reactive]
        public new string WeightPlaceHolder { get; set; }
        [Reactive]
        public new string HeightPlaceHolder { get; set; }
        [Reactive]
        public string BirthDatePlaceHolder { get; set; }
        [Reactive]
        public string CountryPlaceHolder { get; set; }
        [Reactive]
        public string PhonePlaceHolder { get; set; }
        [Reactive]
        public new IObservable<string> WhenUserProfileImageChanged { get; set; }
        
        
        private System.DateTime _birthDate;
        public System.DateTime BirthDate
        {
            get => _birthDate;
            set
            {
                // DateTime.MinValue is treated as no date: it is kept locally but never written to
                // the profile.
                if (value != DateTime.MinValue)
                {
                    _birthDate = value;
                    _dataService.GetInstance()
                        .Write(()=>
                        {
                            // Stores only the date part at a zero offset; for example, 17 May 1990
                            // 14:30 is stored as 17 May 1990 00:00 +00:00.
                            if((UserProfile != null))
                                UserProfile.BirthDate = new DateTimeOffset(_birthDate.Date, TimeSpan.Zero);
                        });
                }
                else
                {
                    _birthDate = value;
                }

                this.RaiseAndSetIfChanged(ref _birthDate, value);
            }
        }

        [Reactive] 
        private UserProfile OldUserProfile { get; set; }

        private UserProfile _userProfile;
        /// <summary>
        /// Each assignment below goes through a setter that writes back to the profile, so loading
        /// a profile rewrites Sex, BirthDate and MobilePhone. For example, a Sex of null or any
        /// unknown value maps to index 0, which then stores "-".
        /// </summary>
        public UserProfile UserProfile
        {
            get => _userProfile;
            set
            {
                this.RaiseAndSetIfChanged(ref _userProfile, value);

                if (value is not null)
                {
                    switch (value.Sex)
                    {
                        case MaleKey:
                            SexSelectedIndex = MaleIndex;
                            break;
                        case FemaleKey:
                            SexSelectedIndex = FemaleIndex;
                            break;
                        case OtherKey:
                            SexSelectedIndex = OtherIndex;
                            break;
                        default:
                            SexSelectedIndex = DefaultSexIndex;
                            break;
                    }
                    
                    // The birth date is only pushed when the profile has one; otherwise the
                    // current local value stays.
                    if (value.BirthDate.HasValue)
                    {
                        BirthDate = value.BirthDate?.DateTime.Date ?? BirthDate;
                    }

                    PhoneNumber = value.MobilePhone;
                }
            }
        }

        [Reactive] 
        public string RankBorderColor { get; set; }
        
        private List<string> _weightList;
        public List<string> WeightList => _weightList;
        
        private List<string> _heightList;
        public List<string> HeightList => _heightList;

        private List<string> _sexList;
        public List<string> SexList => _sexList;
        
        [Reactive]
        public List<Country> CountryList { get; set; }
        
        
        private int _countrySelectedIndex;
        public int CountrySelectedIndex
        {
            get => _countrySelectedIndex;
            set
            {
                // Negative indexes are ignored, leaving both the field and the profile unchanged.
                if (value < 0) return;
                _countrySelectedIndex = value;
                // Index 0 is the placeholder row, so selecting it stores "-" as the country code.
                // Other codes are stored in lower case to match the comparison in InitPickersData.
                _dataService.GetInstance()
                    .Write(()=>
                {
                    if((UserProfile != null))
                        UserProfile.Country = CountryList[_countrySelectedIndex].Code.ToLower();
                });
                this.RaiseAndSetIfChanged(ref _countrySelectedIndex, value);
            }
        }
        
        private int _weightSelectedIndex;
        public int WeightSelectedIndex
        {
            get => _weightSelectedIndex;
            set
            {
                if (value < 0) return;
                _weightSelectedIndex = value;
                // Index 0 holds "-", which int.Parse cannot read, so the placeholder leaves the
                // stored weight unchanged. For example, index 31 is "50" because index 1 is "20",
                // so 50 is stored.
                if (_weightSelectedIndex != DefaultWeightIndexAtList)
                {
                    _dataService.GetInstance()
                        .Write(()=>
                        {
                            if((UserProfile != null))
                                UserProfile.Weight = int.Parse(WeightList[_weightSelectedIndex]);
                        });
                }
                this.RaiseAndSetIfChanged(ref _weightSelectedIndex, value);
            }
        }
        private int _heightSelectedIndex;
        public int HeightSelectedIndex
        {
            get => _heightSelectedIndex;
            set
            {
                if (value < 0) return;
                _heightSelectedIndex = value;
                // Same rule as weight; index 1 is "120", so index 11 stores 130.
                if (_heightSelectedIndex != DefaultHeightIndexAtList)
                {
                    _dataService.GetInstance()
                        .Write(()=>
                        {
                            if((UserProfile != null))
                                UserProfile.Height = int.Parse(HeightList[_heightSelectedIndex]);
                        });
                }
                this.RaiseAndSetIfChanged(ref _heightSelectedIndex, value);
            }
        }
        
        private int _sexSelectedIndex;
        public int SexSelectedIndex
        {
            get => _sexSelectedIndex;
            set
            {
                if (value < 0) return;
                _sexSelectedIndex = value;
                // Reverse of the mapping in the UserProfile setter; index 0 or any unmatched index
                // stores "-".
                _dataService.GetInstance()
                    .Write(()=>
                {
                    if(UserProfile is null) return;
                    switch (_sexSelectedIndex)
                    {
                        case MaleIndex:
                            UserProfile.Sex = MaleKey;
                            break;
                        case FemaleIndex:
                            UserProfile.Sex = FemaleKey;
                            break;
                        case OtherIndex:
                            UserProfile.Sex = OtherKey;
                            break;
                        default:
                            UserProfile.Sex = DefaultPlaceHolder;
                            break;
                    }
                });
                this.RaiseAndSetIfChanged(ref _sexSelectedIndex, value);
            }
        }
        
        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                _phoneNumber = value;
                // Written on every assignment, including null and unchanged values.
                _dataService.GetInstance()
                    .Write(()=>
                {
                    if((UserProfile != null))
                        UserProfile.MobilePhone = _phoneNumber;
                });
                this.RaiseAndSetIfChanged(ref _phoneNumber, value);
            }
        }

        [Reactive]
        public DateTime MaxDate { get; set; }

        /// <summary>
        /// The services are assigned before UserProfile, because the UserProfile setter triggers
        /// setters that call _dataService.
        /// </summary>
        public UserProfilePageViewModel(IUserManagement userManagement, IDataService dataService,
            IMediaFilesService mediaFilesService)
        {
            GenderPlaceHolder = DefaultPlaceHolder;
            WeightPlaceHolder = DefaultPlaceHolder;
            HeightPlaceHolder = DefaultPlaceHolder;
            BirthDatePlaceHolder = DefaultPlaceHolder;
            CountryPlaceHolder = DefaultPlaceHolder;
            PhonePlaceHolder = DefaultPlaceHolder;
            _weightList = new List<string>();
            _heightList = new List<string>();
            _sexList = new List<string> { DefaultPlaceHolder, AppResources.SexM, AppResources.SexF, AppResources.Other  };
            CountryList = new List<Country>();
            _userManagement = userManagement;
            _dataService = dataService;
            _mediaFilesService = mediaFilesService;
            EditImageCommand = ReactiveCommand.Create(EditImage_Handler);
            GoBackCommand = ReactiveCommand.CreateFromTask(async () => await NavigationService.GoBack());

            var writeableDB = _dataService.GetInstance();
            UserProfile = writeableDB.All<UserProfile>().FirstOrDefault();

            // When the profile has neither an image path nor image data, the default icon path is
            // set inside a write transaction.
            if(UserProfile.ProfileImagePath == null && UserProfile.ProfileImage == null)
                writeableDB.Write(SetDefaultUserProfilePicture);

            RankBorderColor = "#f9b653";

            MaxDate = DateTime.Now;
            
            // This runs after UserProfile is loaded, because the pickers' initial selections are
            // read from it.
            InitPickersData();
        }


        /// <summary>
        /// Selections are set on the backing fields, not through the setters, so the initial state
        /// is not written back to the database and raises no change notification. Any exception is
        /// logged to Crashlytics, and the lists are left as far as they were filled.
        /// </summary>
        private void InitPickersData()
        {
            //Weight picker data
            try
            {
                WeightList.Add(DefaultPlaceHolder);
                for (int i = 20; i <= 200; i++)
                {
                    WeightList.Add(i.ToString());
                }

                if (UserProfile.Weight > 0)
                {
                    // The list is "-" followed by 20 to 200, so a weight of 75 gives index 56. A
                    // weight outside that range gives -1.
                    _weightSelectedIndex = WeightList.IndexOf(UserProfile.Weight.ToString());
                }

                //Height picker data
                HeightList.Add(DefaultPlaceHolder);
                for (int i = 120; i <= 220; i++)
                {
                    HeightList.Add(i.ToString());
                }

                //for defautl 0 item at picker
                if (UserProfile.Height > 0)
                {
                    // The list is "-" followed by 120 to 220, so a height of 175 gives index 56.
                    _heightSelectedIndex = HeightList.IndexOf(UserProfile.Height.ToString());
                }
                
                
                // A new list is assigned, so the reactive property raises a change, and the
                // placeholder row sits at index 0.
                CountryList = new List<Country>();
                //add default row
                CountryList.Add(new Country(){Code = DefaultPlaceHolder, Name = DefaultPlaceHolder});
                CountryList.AddRange(LocalContentHelper.GetCountries());
                
                //check is any info about coutry or we set first at list
                if (UserProfile is not null && !String.IsNullOrEmpty(UserProfile.Country))
                {
                    // The stored code is lower case, so codes are compared in lower case. With no
                    // match, IndexOf(null) yields -1.
                    var countrySelectedItem = CountryList.FirstOrDefault(x=> x.Code.ToLower() == UserProfile.Country);

                    _countrySelectedIndex = CountryList.IndexOf(countrySelectedItem);
                }
            }
            catch (Exception e)
            {
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
        }
        
        /// <summary>
        /// Camera and gallery options are always offered. Delete appears only when
        /// IsProfilePictureExist is true, and "Abort" has no action.
        /// </summary>
        private void EditImage_Handler()
        {
            var actionSheetConfig = new ActionSheetConfig();
            actionSheetConfig.Title = TranslationService.Translate("EditProfilePictureActionTitle");
            
            
            actionSheetConfig.Add(TranslationService.Translate("EditProfilePictureActionCameraButton"), async () =>
            {
                TakePhotoFromCamera();
            });
            actionSheetConfig.Add(TranslationService.Translate("EditProfilePictureActionGallaryButton"), async () =>
            {
                TakePhotoFromGallary();
            });

            if (IsProfilePictureExist())
            {
                actionSheetConfig.Add(TranslationService.Translate("DeleteProfilePictureActionButton"),()=>
                {
                    DeletePhoto();
                });
            }

            actionSheetConfig.Add(TranslationService.Translate("Abort"));
            
            UserDialogs.ActionSheet(actionSheetConfig);
        }

        private async void DeletePhoto()
        {
            await _userManagement.DeleteProfilePicture();
        }
        
        private async void TakePhotoFromCamera()
        {
            var isProfilePictureExist = IsProfilePictureExist();
            var photoFile = await _mediaFilesService.TakePhotoFromCamera(Permission.Camera);
            // A null result from the media service skips the upload.
            if (photoFile is not null)
            {
              await _userManagement.UploadProfilePicture(photoFile);
            }
        }
        
        private async void TakePhotoFromGallary()
        {
            var isProfilePictureExist = IsProfilePictureExist();
            var photoFile = await _mediaFilesService.PickPhotoFromGallary(Permission.Photos);
            if (photoFile is not null)
            {
              await _userManagement.UploadProfilePicture(photoFile);
            }
        }

        /// <summary>
        /// A picture counts as existing only when a path is set and it is not the default icon
        /// name.
        /// </summary>
        private bool IsProfilePictureExist()
        {
            if (UserProfile is null) return false;
            if (String.IsNullOrEmpty(UserProfile.ProfileImagePath) || UserProfile.ProfileImagePath == "default_profile_icon.svg") return false;
            return true;
        }

        
        /// <summary>
        /// If no local picture exists but ProfilePicture is set, a download is requested. The
        /// default icon path is then set through the profile's own Realm when both image fields are
        /// empty.
        /// </summary>
        public void InitProfilePicture()
        {
            if (!IsProfilePictureExist() && !String.IsNullOrEmpty(UserProfile.ProfilePicture))
            {
                _mediaFilesService.DownloadProfilePictureIfNeed();    
            }
            
            var writeableDB = UserProfile.Realm;


            if(UserProfile.ProfileImagePath == null && UserProfile.ProfileImage == null)
            {
                    writeableDB.Write(SetDefaultUserProfilePicture);
            }
        }

        /// <summary>
        /// Sends the profile only when IsUserProfileDataChanged finds a difference from the
        /// snapshot, and logs any exception.
        /// </summary>
        public void ApplyChanges()
        {
            if (UserProfile is not null)
            {
                try
                {
                    if (IsUserProfileDataChanged())
                    {
                        SendUserProfile();
                    }
                }
                catch (Exception e)
                {
                    CrossFirebaseCrashlytics.Current.LogException(e);
                }
            }
        }

        private async void SendUserProfile()
        {
            // SendUserProfile is async void, so its exceptions would not reach the catch in
            // ApplyChanges; it needs its own handler.
            try
            {
                await _userManagement.SendUserProfile();
            }
            catch (Exception e)
            {
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
        }

        public void InitOldUserProfile()
        {
            if (UserProfile is null) return;
            // Copies eight fields into a separate object that is not added to the database, so
            // later edits to the live profile leave the snapshot intact.
            OldUserProfile = new UserProfile()
            {
                FirstName = UserProfile.FirstName,
                LastName = UserProfile.LastName,
                Sex = UserProfile.Sex,
                Weight = UserProfile.Weight,
                Height = UserProfile.Height,
                BirthDate = UserProfile.BirthDate,
                Country = UserProfile.Country,
                MobilePhone = UserProfile.MobilePhone
            };
        }

        /// <summary>
        /// If InitOldUserProfile was never called, every old value is null, so any non-null current
        /// field counts as a change.
        /// </summary>
        private bool IsUserProfileDataChanged()
        {
            if (IsProfileItemDataChanged(OldUserProfile?.FirstName, UserProfile.FirstName)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.LastName, UserProfile.LastName)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.Sex, UserProfile.Sex)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.Weight, UserProfile.Weight)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.Height, UserProfile.Height)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.BirthDate, UserProfile.BirthDate)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.Country, UserProfile.Country)) return true;
            
            if (IsProfileItemDataChanged(OldUserProfile?.MobilePhone, UserProfile.MobilePhone)) return true;

            return false;
        }

        /// <summary>
        /// Both non-null: compared with Equals, so boxed numbers compare by value (70 equals 70).
        /// Old null and new non-null: changed. New null: unchanged, so clearing a phone from "123"
        /// to null returns false.
        /// </summary>
        private bool IsProfileItemDataChanged(object oldValue, object newValue)
        {
            if (oldValue is not null && newValue is not null)
            {
                return !oldValue.Equals(newValue);
            }

            if (oldValue is null && newValue is not null)
            {
                return true;
            }

            return false;
        }
        
        private async Task<Unit> GoBack()
        {
            return await NavigationService.GoBack();
        }
        
        /// <summary>
        /// This only sets the path; both callers run it inside a Write transaction.
        /// </summary>
        private void  SetDefaultUserProfilePicture(){
            UserProfile.ProfileImagePath = "default_profile_icon.svg";
        }
    }
}
