/*
 * Contract that exposes one read-only root directory path as a string.
 */
namespace QuataNia.Services.Interfaces
{
    public interface IRootDirectoryPath
    {
        string RootPath { get; }
    }
}
