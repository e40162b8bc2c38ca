/*
 * One onboarding hint, read from the JSON "hint" key and stored in Realm; PositionNumber is
 * neither stored nor serialized.
 */
using Realms;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace QuataNia.Model.ClipOnboarding
{
    [Preserve(AllMembers = true, Conditional = false)]
    public class CategoryHint : RealmObject
    {
        [JsonProperty(PropertyName = "hint")]
        [Preserve]
        public string Text { get; set; }

        [Ignored]
        [JsonIgnore]
        public int PositionNumber { get; set; }
    }
}
