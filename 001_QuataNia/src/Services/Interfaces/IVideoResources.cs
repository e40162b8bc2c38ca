/*
 * Contract that returns one path string for the start video.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IVideoResources
    {
        string GetStartVideoPath();
    }
}
