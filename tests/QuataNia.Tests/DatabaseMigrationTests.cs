/*
 * Writes a Realm store at schema version 19, then opens it through DatabaseService to check which
 * tables the migration keeps and which it empties.
 */
using QuataNia.Model;
using QuataNia.Services.Impl;
using QuataNia.Services.Impl.Statistic;
using QuataNia.Services.Interfaces;
using Realms;
using Xunit;

namespace QuataNia.Tests
{
    public class DatabaseMigrationTests
    {
        [Fact]
        public void OpeningAStoreOfSchema19ClearsTheTablesOfTheLaterSteps()
        {
            // The test builds a store under the same file name that DatabaseService opens;
            // DeleteRealm first removes any file an earlier run left.
            var config = new RealmConfiguration("norbetia.realm") { SchemaVersion = 19 };
            Realm.DeleteRealm(config);
            var old = Realm.GetInstance(config);
            old.Write(() =>
            {
                old.Add(new ExerciseListItem { Id = "stretch" });
                old.Add(new OfficeCoachCard());
                old.Add(new StatisticItemTenMinuteRawEntry());
                old.Add(new UserProfile());
                old.Add(new Program { Id = 1 });
            });
            // The old instance is closed before the service opens the same file with its own
            // configuration.
            old.Dispose();

            var db = new DatabaseService(null, new NoLog()).GetInstance();

            // Exercise list items and programs are kept, while coach cards, ten-minute raw
            // statistics and user profiles, the tables of the later steps, come back empty.
            Assert.Single(db.All<ExerciseListItem>());
            Assert.Empty(db.All<OfficeCoachCard>());
            Assert.Empty(db.All<StatisticItemTenMinuteRawEntry>());
            Assert.Empty(db.All<UserProfile>());
            Assert.Single(db.All<Program>());
        }

        /// <summary>
        /// DatabaseService takes a logger, and this one discards every message.
        /// </summary>
        private class NoLog : ILogger
        {
            public string LogFolder => null;
            public void Trace(string text, params object[] args) { }
            public void Debug(string text, params object[] args) { }
            public void Info(string text, params object[] args) { }
            public void Warn(string text, params object[] args) { }
            public void Error(string text, params object[] args) { }
            public void Fatal(string text, params object[] args) { }
        }
    }
}
