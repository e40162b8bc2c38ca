/*
 * Places the app's root directory in a fixed subfolder of the Personal special folder.
 */
using System;
using System.IO;
using QuataNia.Services.Interfaces;
using QuataNia.Services.BaseServices;

[assembly: Xamarin.Forms.Dependency(typeof(QuataNia.Droid.Services.AppRootService))]
namespace QuataNia.Droid.Services
{
	public class AppRootService : BaseFileService, IRootDirectoryPath
	{
		public string RootPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "dorbeNoCoachCache");
	}
}
