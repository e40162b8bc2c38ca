/*
 * Gives a test a Realm store of its own: GetInstance opens a new temporary file and DropDatabase
 * deletes it, while the cache-dropping and compacting members throw NotSupportedException.
 */
using System;
using System.IO;
using QuataNia.Services.Interfaces;
using Realms;

namespace QuataNia.Tests
{
    /// <summary>
    /// An IDataService over a Realm store in a new temporary file; DropDatabase deletes it.
    /// </summary>
    internal class TempStore : IDataService
    {
        /// <summary>
        /// The Guid file name keeps two instances from sharing a store.
        /// </summary>
        private readonly RealmConfiguration _config =
            new RealmConfiguration(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".realm"));

        public Realm GetInstance() => Realm.GetInstance(_config);

        public void DropDatabase() => Realm.DeleteRealm(_config);

        public void DropCache() => throw new NotSupportedException();

        public void DropProgramsCache() => throw new NotSupportedException();

        public void DropUserCache() => throw new NotSupportedException();

        public void DropDevicesCache() => throw new NotSupportedException();

        public void CompactDatabase() => throw new NotSupportedException();
    }
}
