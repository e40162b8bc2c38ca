/*
 * Contract over a Realm database: drop caches by area or drop everything, compact, and get a Realm
 * instance.
 */
using Realms;

namespace QuataNia.Services.Interfaces
{
    public interface IDataService
    {
        void DropCache();

        void DropProgramsCache();

        void DropUserCache();

        void DropDevicesCache();

        void DropDatabase();

        Realm GetInstance();

        void CompactDatabase();
    }
}
