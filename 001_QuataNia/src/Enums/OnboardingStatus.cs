namespace QuataNia.Enums
{
    /// <summary>
    /// Progress of an onboarding category.
    /// </summary>
    public enum OnboardingStatus
    {
    }
}
