/*
 * Contract with two calls that force landscape or portrait orientation.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IOrientationService
    {
        void RotateToLandscape();

        void RotateToPortrait();
    }
}
