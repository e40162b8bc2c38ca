namespace QuataNia.Enums
{
    /// <summary>
    /// Onboarding category asked from the server.
    /// </summary>
    public enum OndoardingCategoryType
    {
    }
}
