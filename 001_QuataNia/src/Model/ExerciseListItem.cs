using System.Collections.Generic;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// An exercise of the challenge pages, found by its Id; recommendations share its type and pool.
    /// </summary>
    public class ExerciseListItem : RealmObject
    {
        private bool _isFavorite;

        [PrimaryKey]
        public string Id { get; set; }

        public string Name { get; set; }

        public int ExerciseType { get; set; }

        public int ExercisePool { get; set; }

        /// <summary>
        /// Bound by the favourite icon, so a change notifies; WovenProperty keeps it stored.
        /// </summary>
        [WovenProperty]
        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                _isFavorite = value;
                RaisePropertyChanged(nameof(IsFavorite));
            }
        }

        public IList<ChallengeHint> Hints { get; }

        [JsonProperty("video_portrait")]
        public string VideoPortrait { get; set; }

        public string Thumbnail { get; set; }
    }
}
