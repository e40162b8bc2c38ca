using System.Runtime.Serialization;

namespace QuataNia.Enums
{
    /// <summary>
    /// Onboarding category asked from the server; the names on the wire are the EnumMember values.
    /// </summary>
    public enum OndoardingCategoryType
    {
        [EnumMember(Value = "basics")] Basics,
        [EnumMember(Value = "connect_clip")] ConnectClip,
        [EnumMember(Value = "calibrate")] Calibrate,
        [EnumMember(Value = "app_tour")] AppTour
    }
}
