/*
 * Contract with one yes-or-no query for flashlight availability.
 */
namespace QuataNia.Services.Interfaces
{
    public interface ICheckFlashlightAvailability
    {
        bool IsFlashlightAvailable();
    }
}
