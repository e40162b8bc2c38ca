namespace QuataNia.Model.Privacy
{
    /// <summary>
    /// A privacy setting of the user as the server returns it.
    /// </summary>
    public class PrivacySettings
    {
    }
}
