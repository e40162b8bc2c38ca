/*
 * Holds one exercise as a Realm-stored record, read from JSON with snake_case keys, plus UI state
 * that is not persisted, for running it as a countdown. Setting IsCurrent resets PreCounter and
 * then Counter. Each of those setters raises a change notification and rebuilds its display string
 * from Type ("hold" or "repeat"). Rating maps a numeric code onto the IsTooEasy and IsTooHeavy
 * flags. Media paths are stored relative and are joined with a platform root path from the
 * DependencyService when read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuataNia.Common.Enums;
using QuataNia.Resx;
using QuataNia.Services.Interfaces;
using Newtonsoft.Json;
using Realms;
using Xamarin.Forms;

namespace QuataNia.Model
{
    [Preserve(AllMembers = true)]
    public class Exercis: RealmObject
    {
        private readonly Random _rnd = new Random();

        /// <summary>
        /// -1 means no countdown has been set yet. Both counters take real values when IsCurrent is
        /// assigned.
        /// </summary>
        private int _preCounter = -1;
        private int _counter = -1;
        /// <summary>
        /// Start value for PreCounter. PreCounterToString shows it as one less, so 6 is displayed
        /// as 5.
        /// </summary>
        private int _countedDefaultValue = 6;
        private bool _isCurrent;
        
        private int _rating = ExerciseRating.RateToCode("Precisely");
        /// <summary>
        /// Only exposed through PrecounterPreparationTime. No logic in this class reads it.
        /// </summary>
        private int _preCounterPreparation = 5;
        private double _progress = 100;
        private string _preCounterString;
        private string _counterOrIterationString;

        public List<ExerciseRate> Rates { get; } = new List<ExerciseRate>();

        [Preserve]
        public Exercis()
        {
        }
        
        

        private string FormatDurationWithType(int duration, string typeParam)
        {
            switch (typeParam)
            {
                case "repeat":
                    return string.Format(AppResources.ExerciseDurationRepeatFormat, duration);
                case "hold":
                    return string.Format(AppResources.ExerciseDurationTimeFormat, duration);
                default:
                    throw new ArgumentException("Unknown exercis type");
            }
        }
        

        /// <summary>
        /// Builds the pre-countdown label, and only for "hold" exercises. With the start value 6,
        /// the labels run 5, 5, 4, 3, 2, 1 and then "GO!!" at 0. Negative values give an empty
        /// label.
        /// </summary>
        private string PreCounterToString(int preCounter)
        {
            if (Type != "hold")
                return string.Empty;

            string value;

            if (preCounter == _countedDefaultValue)
            {
                value = string.Format(AppResources.ExerciseDurationTimeFormat, preCounter - 1);
            }
            else if (preCounter > 0)
            {
                value = string.Format(AppResources.ExerciseDurationTimeFormat, preCounter);
            }
            else if (_preCounter == 0)
            {
                value = "GO!!";
            }
            else
            {
                value = string.Empty;
            }

            return value;
        }
        
        
        #region Realm
        
        [Preserve]
        [JsonProperty(PropertyName = "id")]
        [PrimaryKey]
        public int Id { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        [Preserve]
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [Preserve]
        [JsonProperty(PropertyName = "duration")]
        public int Duration { get; set; }

        [Preserve]
        [JsonProperty(PropertyName = "repetitions")]
        public int? Repetitions { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "duration_rep")]
        public int? DurationRep { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "corepoints")]
        public int Corepoints { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "video_portrait")]
        public string VideoPortrait { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "video_landscape")]
        public string VideoLandscape { get; set; }

        [Preserve]
        [JsonIgnore]
        private string VideoPortraitPath_ { get; set; } 

        [Preserve]
        [JsonIgnore]
        private string ThumbnailPath_ { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "thumbnail")]
        public string Thumbnail { get; set; }
        
        [Preserve]
        [JsonProperty(PropertyName = "hints")]
        public IList<string> Hints { get; }
        
        #endregion

        #region Ignore properties

        [Ignored]
        [JsonIgnore]
        public double Progress
        {
            get => _progress;
            // Values above 100 are clamped to 100. Lower values, including negatives, are stored
            // unchanged.
            set
            {
                if (value > 100)
                {
                    _progress = 100;
                }
                else
                {
                    _progress = value;
                }
                RaisePropertyChanged(nameof(Progress));

            }
        }

        [Ignored]
        [JsonIgnore]
        public double ModuleProgress { get; set; }
        
        [Ignored]
        [JsonIgnore]
        public bool IsDurationType => Type == "hold";

        /// <summary>
        /// Returns an empty string when Hints is null or empty, or when the chosen entry is null.
        /// </summary>
        [Ignored]
        public string RandomHint => Hints?.Count > 0 ? (Hints[_rnd.Next(Hints.Count)] != null ? Hints[_rnd.Next(Hints.Count)] : string.Empty) : string.Empty;

        [JsonIgnore]
        [Ignored]
        public string DurationWithType
        {
            // Repeat exercises show Repetitions and hold exercises show Duration. Any other Type,
            // including null, throws, so bound views must only see these two types.
            get
            {
                switch (Type)
                {
                    case "repeat":
                        return string.Format(AppResources.ExerciseDurationRepeatFormat, Repetitions);
                    case "hold":
                        return string.Format(AppResources.ExerciseDurationTimeFormat, Duration);
                    default:
                        throw new ArgumentException("Unknown exercise type");
                }
            }
        }
        
        
        [Ignored]
        [JsonIgnore]
        public bool IsSelected { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsCurrent
        {
            get => _isCurrent;
            // Either true or false resets the countdown. PreCounter is assigned before Counter, so
            // the Counter setter sees PreCounter above 0 and does not yet write a time label for a
            // hold exercise.
            set
            {
                PreCounter = _countedDefaultValue;
                Counter = Duration;
                
                _isCurrent = value;
                RaisePropertyChanged(nameof(IsCurrent));
                
            }
        }

        [JsonIgnore]
        public string PortraitVideoFilePath
        {
            // Stored paths are relative. Null or empty values give an empty string instead of the
            // bare root directory.
            get => ReturnCorrectPath(VideoPortraitPath_);
            set { VideoPortraitPath_ = value; }
        }

        [JsonIgnore]
        public string ThumbnailFilePath
        {
            get => ReturnCorrectPath(ThumbnailPath_);
            set { ThumbnailPath_ = value; }
        }

        [Ignored]
        [JsonIgnore]
        public int PreCounter
        {
            get => _preCounter;
            // Assigning here also refreshes PreCounterString, so callers only need to set the
            // number.
            set
            {
                _preCounter = value;
                RaisePropertyChanged(nameof(PreCounter));

                PreCounterString = PreCounterToString(value);
            }
        }

        [Ignored]
        [JsonIgnore]
        public int Counter
        {
            get => _counter;
            set
            {
                _counter = value;
                RaisePropertyChanged(nameof(Counter));
                
                // A hold timer label appears only after the pre-countdown has reached 0 or less
                // and the counter has left its -1 unset value. For example, Counter 30 with
                // PreCounter 0 shows 30 in the time format.
                if (Type == "hold" && _counter != -1 && PreCounter <= 0)
                {
                    CounterOrIterationString = string.Format(AppResources.ExerciseDurationTimeFormat, _counter);
                }

                // Repeat exercises show the fixed repetition count, not the counter value. A null
                // or zero Repetitions leaves the previous label in place.
                if (Type == "repeat" && Repetitions != null && Repetitions != 0)
                {
                    CounterOrIterationString =
                        string.Format(AppResources.ExerciseDurationRepeatFormat, Repetitions);
                }
            }
        }

        [Ignored]
        [JsonIgnore]
        public string PreCounterString
        {
            get => _preCounterString;
            set
            {
                _preCounterString = value;
                RaisePropertyChanged(nameof(PreCounterString));
            }
        }

        [Ignored]
        [JsonIgnore]
        public string CounterOrIterationString
        {
            get => _counterOrIterationString;
            set
            {
                _counterOrIterationString = value;
                RaisePropertyChanged(nameof(CounterOrIterationString));
            }
        }

        [Ignored]
        [JsonIgnore]
        public int Rating
        {
            get => _rating;
            // Code 2 sets too easy, 1 clears both flags and 0 sets too heavy. Any other value
            // changes _rating but leaves both flags as they were.
            set
            {
                _rating = value;
                OnPropertyChanged(nameof(Rating));
                switch (value)
                {
                    case 2:
                        IsTooEasy = true;
                        IsTooHeavy = false;
                        break;
                    case 1:
                        IsTooEasy = false;
                        IsTooHeavy = false;
                        break;
                    case 0:
                        IsTooEasy = false;
                        IsTooHeavy = true;
                        break;
                }
            }
        }

        [Ignored]
        [JsonIgnore]
        public bool IsTooEasy { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsTooHeavy { get; set; }

        private string ReturnCorrectPath(string forPath)
        {
            if (string.IsNullOrEmpty(forPath))
                return string.Empty;
            
            // Resolves IRootDirectoryPath through the DependencyService on every read, so an
            // implementation must be registered before any non-empty path is accessed.
            return Path.Combine(DependencyService.Get<IRootDirectoryPath>().RootPath, forPath);
        }
        
        [JsonIgnore]
        [Ignored]
        public int PrecounterPreparationTime => _preCounterPreparation;
        #endregion
    }
}
