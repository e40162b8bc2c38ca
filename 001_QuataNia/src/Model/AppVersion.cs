namespace QuataNia.Model
{
    /// <summary>
    /// The lowest app version the server still accepts.
    /// </summary>
    public class AppVersion
    {
    }
}
