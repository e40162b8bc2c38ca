/*
 * ILogger implementation backed by NLog. The constructor builds a configuration with a console
 * target and a daily file target under the external cache directory, both accepting Trace and
 * above. It installs that configuration globally and keeps one named logger, to which all six
 * level methods forward their text and format arguments.
 */
using System.IO;
using Android.App;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xamarin.Forms;
using ILogger = QuataNia.Services.Interfaces.ILogger;

namespace QuataNia.Droid.Services
{
    public class NLogLogger : ILogger
    {
        private NLog.Logger _log;
        /// <summary>
        /// Evaluated on each access. Android returns null for ExternalCacheDir when shared storage
        /// is unavailable, and this property then throws.
        /// </summary>
        public string LogFolder => Path.Combine(Forms.Context.ExternalCacheDir.Path, "8senselog");

        public NLogLogger()
        {
            InitLogger();
        }

        public void Debug(string text, params object[] args)
        {
            _log.Debug(text, args);
        }

        public void Error(string text, params object[] args)
        {
            _log.Error(text, args);
        }

        public void Fatal(string text, params object[] args)
        {
            _log.Fatal(text, args);
        }

        public void Info(string text, params object[] args)
        {
            _log.Info(text, args);
        }

        public void Trace(string text, params object[] args)
        {
            _log.Trace(text, args);
        }

        public void Warn(string text, params object[] args)
        {
            _log.Warn(text, args);
        }

        public void InitLogger()
        {
            var config = new LoggingConfiguration();
            var consoleTarget = new ConsoleTarget();
            consoleTarget.Layout = NLog.Layouts.Layout.FromString("${longdate}|${threadid}|${level:upperCase=true}|${callsite:className=true}|${message}");
            config.AddTarget("console", consoleTarget);

            var rule = new LoggingRule("*", LogLevel.Trace, consoleTarget);
            config.LoggingRules.Add(rule);

            var fileTarget = new FileTarget();
            var folder = LogFolder;
            // ${shortdate} gives one file name per day. With daily archiving, at most 3 archive
            // files are kept and older ones are deleted.
            fileTarget.FileName = Path.Combine(folder, "${shortdate}.log");
            config.AddTarget("file", fileTarget);
            fileTarget.Layout = NLog.Layouts.Layout.FromString("${longdate}|${level}|${threadid}|${level:upperCase=true}|${callsite:className=true}|${message}");
            fileTarget.MaxArchiveFiles = 3;
            fileTarget.EnableFileDelete = true;
            fileTarget.OpenFileCacheTimeout = 30;
            fileTarget.ArchiveNumbering = ArchiveNumberingMode.DateAndSequence;
            // The file stays open between writes instead of being reopened for each log entry.
            fileTarget.KeepFileOpen = true;
            fileTarget.ArchiveEvery = FileArchivePeriod.Day;

            var rule2 = new LoggingRule("*", LogLevel.Trace, fileTarget);
            config.LoggingRules.Add(rule2);

            // Replaces NLog's process-wide configuration, so each new NLogLogger resets every NLog
            // logger to this setup.
            LogManager.Configuration = config;
            _log = LogManager.GetLogger("8enseApp");
        }
    }
}
