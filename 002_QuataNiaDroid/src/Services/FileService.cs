/*
 * Keeps downloaded files in a cache folder under the app's personal directory, created when the
 * service is constructed. Each URL maps to a cache file by its last path segment, so URLs ending
 * in the same file name share one file. StoreFile copies a stream into that file and deletes it on
 * failure; the existence and delete methods use the same mapping. Android resource names are
 * turned into android.resource URIs by searching several resource types.
 */
using System;
using System.IO;
using QuataNia.Services.BaseServices;
using QuataNia.Services.Interfaces;

namespace QuataNia.Droid.Services
{
	// Platform-specific file I/O methods
	public class FileService : BaseFileService, IFileService
	{
		private readonly string _cacheFolderPath;

		public FileService()
		{
			// The folder is created once here, so every later path built from _cacheFolderPath can
			// assume it exists.
			_cacheFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "dorbeNoCoachCache");
			
			if (!Directory.Exists(_cacheFolderPath))
			{
				Directory.CreateDirectory(_cacheFolderPath);
			}
		}
		public string CachePath { get { return _cacheFolderPath; } }

		public void DeleteFile(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			File.Delete(Path.Combine(_cacheFolderPath, Path.GetFileName(url)));
		}

		public void DeleteFileByFullPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}
			if (File.Exists(path))
			{
				File.Delete(path);
			}
		}

		public bool FileExist(string url)
		{
			var filePath = Path.Combine(_cacheFolderPath, Path.GetFileName(url));
			var exists = File.Exists(filePath);
			return exists;
		}

		public string GetResourcePath(string resourceName)
		{
			string packageName = Xamarin.Forms.Forms.Context.PackageName;
			int resourceId = FindResourceIdByName(resourceName);
			return Android.Net.Uri.Parse(string.Format("android.resource://{0}/{1}", packageName, resourceId)).ToString();
		}
		private int FindResourceIdByName(string name)
		{
			string packageName = Xamarin.Forms.Forms.Context.PackageName;
			int id = 0;

			// Types are tried in this order and the first match wins; a name found in none yields
			// 0.
			string[] typeNames = { "anim", "drawable", "layout", "raw", "values", "id" };

			foreach (string typeName in typeNames)
			{
				id = Xamarin.Forms.Forms.Context.Resources.GetIdentifier(name.ToLower(), typeName, packageName);
				if (id != 0)
				{
					break;
				}
			}
			return id;
		}

		public string[] GetFileList(string path)
		{
			return Directory.GetFiles(path);
		}

		public string GetFilePath(string url)
		{
			return Path.GetFileName(url);
		}

		public string GetLocalFilePath(string filename)
		{
			// Unlike ReturnFilePath, this resolves against the personal folder itself, not the
			// cache subfolder.
			string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			var filePath = Path.Combine(path, filename);
			return filePath;
		}

		public string ReturnFilePath(string name)
		{
			return Path.Combine(_cacheFolderPath, name);
		}

		public bool StoreFile(Stream stream, string url)
		{
			var filePath = Path.Combine(_cacheFolderPath, Path.GetFileName(url));
			try
			{
				// FileMode.Create overwrites any earlier file with the same name.
				using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
				{
					ReadWriteStream(stream, fileStream);
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.StackTrace);
				// A file left half written is not kept, so it is not taken for a download.
				DeleteFileByFullPath(filePath);
				return false;
			}
			return true;
		}

		private void ReadWriteStream(Stream readStream, Stream writeStream)
		{
			// Copies in 32 KB chunks until Read returns 0, then closes both streams, so the
			// caller's input stream cannot be reused afterwards.
			int Length = 32768;
			Byte[] buffer = new Byte[Length];
			int bytesRead = readStream.Read(buffer, 0, Length);

			while (bytesRead > 0)
			{
				writeStream.Write(buffer, 0, bytesRead);
				bytesRead = readStream.Read(buffer, 0, Length);
			}

			readStream.Close();
			writeStream.Close();
		}
	}
}
