/*
 * Contract for playing a sound by name, plus disposal of the player.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IAudioService
    {
        void Play(string name);

        void Dispose();
    }
}
