/*
 * Inherited by IBackgroundService, IClipService and IFirmwareUpdater, which therefore all expose
 * Initialize.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IInitializable
    {
        void Initialize();
    }
}
