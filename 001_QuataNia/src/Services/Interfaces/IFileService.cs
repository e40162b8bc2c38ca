/*
 * Contract for local files addressed mostly by url. It checks existence, stores a stream with a
 * bool result, resolves paths, deletes files, lists a folder and resolves bundled resource paths.
 */
using System.IO;

namespace QuataNia.Services.Interfaces
{
    public interface IFileService
    {
        string CachePath { get; }

        string GetLocalFilePath(string filename);

        bool FileExist(string url);

        bool StoreFile(Stream stream, string url);

        string GetFilePath(string url);

        void DeleteFile(string url);

        string[] GetFileList(string path);

        string GetResourcePath(string resourceName);

        string ReturnFilePath(string name);

        void DeleteFileByFullPath(string path);
    }
}
