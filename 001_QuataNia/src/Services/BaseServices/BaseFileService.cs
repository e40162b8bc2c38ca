namespace QuataNia.Services.BaseServices
{
    /// <summary>
    /// Base of the platform file services.
    /// </summary>
    public abstract class BaseFileService
    {
    }
}
