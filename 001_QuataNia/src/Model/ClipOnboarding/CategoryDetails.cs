/*
 * Describes one clip onboarding category, read from JSON and stored in Realm: title, description,
 * portrait and landscape video paths, and its list of hints. Members marked Ignored and JsonIgnore
 * are neither stored nor read from JSON, so they only hold screen state that other code sets. The
 * rest are computed from the stored values whenever they are read.
 */
using System.Collections.Generic;
using System.IO;
using Realms;
using Newtonsoft.Json;
using Xamarin.Forms;
using QuataNia.Services.Interfaces;

namespace QuataNia.Model.ClipOnboarding
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class CategoryDetails : RealmObject
    {
        [JsonProperty(PropertyName = "title")]
        [Preserve]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "description")]
        [Preserve]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "video_portrait")]
        [Preserve]
        public string PortraitVideo { get; set; }

        [JsonProperty(PropertyName = "video_landscape")]
        [Preserve]
        public string LandscapeVideo { get; set; }

        [JsonProperty(PropertyName = "hints")]
        [Preserve]
        public IList<CategoryHint> CategoryHints { get; } = new List<CategoryHint>();

        [Ignored]
        [JsonIgnore]
        public bool IsNeedCalibrate { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsNoteEnabled { get; set; }

        [Ignored]
        [JsonIgnore]
        public string NoteTitle { get; set; }

        [Ignored]
        [JsonIgnore]
        public string NoteText { get; set; }

        [Ignored]
        [JsonIgnore]
        public string PortraitVideoName { get; set; }

        bool _isCurrent;
        [Ignored]
        [JsonIgnore]
        public bool IsCurrent
        {
            get => _isCurrent;
            // Notification is raised on every set, even when the value does not change.
            set
            {
                _isCurrent = value;
                RaisePropertyChanged(nameof(IsCurrent));
            }
        }

        [Ignored]
        [JsonIgnore]
        public IList<CategoryHint> NumberedHints
        {
            get
            {
                // Each read builds new hint copies numbered from 1, so three hints get 1, 2 and 3,
                // while the stored hints keep PositionNumber at 0.
                var hints = new List<CategoryHint>();
                var i = 0;
                foreach (var categoryHint in CategoryHints)
                {
                    i++;
                    hints.Add(new CategoryHint() { Text = categoryHint.Text, PositionNumber = i});
                }

                return hints;

            }
        }

        [JsonIgnore]
        public string PortraitVideoFilePath
        {
            // For "clips/intro.mp4" this gives "intro.mp4" on iOS and "intro" on other platforms.
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return Path.GetFileName(PortraitVideo);
                }

                return Path.GetFileNameWithoutExtension(PortraitVideo);
            }
        }

        string ReturnCorrectPath(string forPath)
        {
            // A null or empty path gives an empty string, not the bare root directory.
            if (string.IsNullOrEmpty(forPath))
                return string.Empty;
            return Path.Combine(DependencyService.Get<IRootDirectoryPath>().RootPath, forPath);
        }

    }
}
