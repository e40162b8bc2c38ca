/*
 * Holds the one Realm configuration for the app's local database and hands out Realm instances
 * built from it. The constructor sets the compaction rule, the schema version and the migration,
 * then opens the file once through InitDataBase, so compaction and any migration run at startup.
 * Other services call GetInstance to read and write. Each Drop method clears a group of object
 * types in one write transaction, and DropDatabase deletes the whole file.
 */
using System;
using QuataNia.Model;
using Realms;
using System.Linq;
using QuataNia.Services.Impl.Firebase;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Interfaces;

namespace QuataNia.Services.Impl
{
    public class DatabaseService : IDataService
    {
        private readonly ILogger _logger;
        private RealmConfiguration _config;

        public DatabaseService(IFileService fileService, ILogger logger)
        {
            _logger = logger;

            _config = new RealmConfiguration("norbetia.realm")
            {
                ShouldCompactOnLaunch =
                    (totalBytes, usedBytes) =>
                    {
                        // totalBytes refers to the size of the file on disk in bytes (data + free space)
                        // usedBytes refers to the number of bytes used by data in the file

                        // Compact if the file is over 100MB in size and less than 50% 'used'
                        const long oneHundredMb = 100 * 1024 * 1024;
                        // Example: a 150 MB file with 60 MB used gives 0.4, so it is compacted. An
                        // 80 MB file is never compacted, however empty it is.
                        return (totalBytes > oneHundredMb) && ((double) usedBytes / totalBytes) < 0.5;
                    },
                SchemaVersion = 21,
                MigrationCallback = (migration, oldSchemaVersion) =>
                {
                    // A check runs for every older version below its threshold. A file at version
                    // 18 goes through all three blocks and loses every type listed, while a file
                    // at version 20 loses only the last two types.
                    if (oldSchemaVersion < 19)
                    {
                        migration.NewRealm.RemoveAll<ExerciseListItem>();
                    }

                    if (oldSchemaVersion < 20)
                    {
                        migration.NewRealm.RemoveAll<OfficeCoachCard>();
                    }
                    
                    
                    if (oldSchemaVersion < 21)
                    {
                        migration.NewRealm.RemoveAll<StatisticItemTenMinuteRawEntry>();
                        migration.NewRealm.RemoveAll<UserProfile>();
                    }
                }
            };

            InitDataBase();
        }

        /// <inheritdoc />
        public void DropCache()
        {
            // The three groups are cleared one after another, each in its own transaction, so a
            // failure in a later group leaves the earlier groups already cleared.
            DropProgramsCache();
            DropUserCache();
            DropDevicesCache();
        }

        /// <inheritdoc />
        public void DropProgramsCache()
        {
            var db = Realm.GetInstance(_config);
            // All removals commit together. If one throws before Commit, disposing the uncommitted
            // transaction discards the earlier removals too.
            using (var transaction = db.BeginWrite())
            {
                db.RemoveAll<Program>();
                db.RemoveAll<Category>();
                db.RemoveAll<ExerciseRate>();
                db.RemoveAll<Exercis>();
                db.RemoveAll<Module>();
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        public void DropUserCache()
        {
            var db = Realm.GetInstance(_config);
            using (var transaction = db.BeginWrite())
            {
                db.RemoveAll<ClipData>();
                db.RemoveAll<ClipDevice>();
                db.RemoveAll<OfflineHttpRequest>();
                db.RemoveAll<UserStatistics>();
                db.RemoveAll<UserProfile>();
                db.RemoveAll<OfficeCoach>();
                db.RemoveAll<UserReward>();
                db.RemoveAll<OfficeCoachCard>();
                db.RemoveAll<OfficeCoachDayProgress>();
                db.RemoveAll<IndicatorTodayGoal>();
                db.RemoveAll<IndicatorWeekGoal>();
                db.RemoveAll<SchedulerEvent>();
                db.RemoveAll<ExerciseScheduler>();
                db.RemoveAll<StatisticItemTenMinuteRawEntry>();
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        public void DropDevicesCache()
        {
            var db = Realm.GetInstance(_config);
            using (var transaction = db.BeginWrite())
            {
                db.RemoveAll<DeviceInfo>();
                db.RemoveAll<Slide>();
                db.RemoveAll<SlideHint>();
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        public void DropDatabase()
        {
            Realm.DeleteRealm(_config);
        }

        /// <inheritdoc />
        public void CompactDatabase()
        {
            try
            {
                Realm.Compact(_config);
            }
            catch (Exception e)
            {
                _logger.Trace(e.Message);
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
        }

        /// <inheritdoc />
        public Realm GetInstance()
        {
            try
            {
                return Realm.GetInstance(_config);
            }
            catch (Realms.Exceptions.RealmException e)
            {
                // An allocation failure is handled by deleting the file and opening it again,
                // which loses all stored data. This second open is outside the try, so if it also
                // fails, the exception reaches the caller.
                if (e.Message.Contains("allocate"))
                {
                    Realm.DeleteRealm(_config);
                    return Realm.GetInstance(_config);
                }

                _logger.Trace(e.Message);
                CrossFirebaseCrashlytics.Current.LogException(e);
            }
            catch (Exception e)
            {
                _logger.Trace(e.Message);
                CrossFirebaseCrashlytics.Current.LogException(e);
            }

            // This is reached after any other failure, which has been logged. Callers get null and
            // must check for it.
            return null;
        }

        #region Private

        private void InitDataBase()
        {
            _logger.Trace("Start initialize database");
            try
            {
                // Compaction runs before this class opens any instance, and the opened instance is
                // thrown away. The call only creates or migrates the file and applies the
                // allocation recovery at startup.
                CompactDatabase();
                GetInstance();
            }
            catch (Exception e)
            {
                // Only the retry after deleting the file in GetInstance can throw this far.
                // Logging it here lets the constructor still complete.
                _logger.Trace(e.Message);
                CrossFirebaseCrashlytics.Current.LogException(e);
            }

            _logger.Trace("Database Inited");
        }

        #endregion
    }
}
