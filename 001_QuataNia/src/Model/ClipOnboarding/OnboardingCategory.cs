namespace QuataNia.Model.ClipOnboarding
{
    /// <summary>
    /// A category of the clip onboarding as the server returns it.
    /// </summary>
    public class OnboardingCategory
    {
    }
}
