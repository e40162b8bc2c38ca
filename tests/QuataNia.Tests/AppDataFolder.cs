using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace QuataNia.Tests
{
    /// <summary>
    /// The app keeps its data (the Realm file, the settings) in the Personal folder, which is
    /// $HOME/Documents here; the tests get a home of their own so they never touch the user's.
    /// It is the home of a phone that has used the app: the start-up content counts as downloaded
    /// and current, so no download popup covers the tabs (ContentJobTests starts without it).
    /// </summary>
    internal static class AppDataFolder
    {
        [ModuleInitializer]
        internal static void UseTemporaryHome()
        {
            Environment.SetEnvironmentVariable("HOME", Directory.CreateTempSubdirectory("quatania-tests-").FullName);
            ContentJobTests.SetContentCached(true);
        }
    }
}
