using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuataNia.Enums;

namespace QuataNia.Model.ClipOnboarding
{
    /// <summary>
    /// A category of the clip onboarding as the server returns it.
    /// </summary>
    public class OnboardingCategory
    {
        [JsonProperty(PropertyName = "category")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OndoardingCategoryType Category { get; set; }

        [JsonProperty(PropertyName = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OnboardingStatus Status { get; set; }
    }
}
