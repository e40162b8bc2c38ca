using System;
using System.IO;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Realms;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    public class ProgramDescriptionTests
    {
        [Fact]
        public void DescriptionsComeFromTheStoredCategoryOfTheOrderWithItsFirstModule()
        {
            var config = new RealmConfiguration(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".realm"));
            var realm = Realm.GetInstance(config);
            Locator.CurrentMutable.RegisterConstant<IDataService>(new StoredData(realm));
            var start = new Category { Name = "Start", Order = 0 };
            start.CategoryModules.Add(new Module { Name = "Warm-up" });
            realm.Write(() =>
            {
                realm.Add(start);
                realm.Add(new Category { Name = "Back", Order = 40 });
            });
            var program = new Program();

            Assert.Equal(Tuple.Create("Start", "Warm-up"), program.FirstProgramDescription);
            Assert.Equal(Tuple.Create("Back", ""), program.SecondProgramDescription);

            realm.Write(() => realm.Add(new Category { Name = "Neck", Order = 30 }));
            Assert.Equal(Tuple.Create("Neck", ""), program.FirstProgramDescription);

            program.IsEndWeek = true;
            Assert.Equal(Tuple.Create("", ""), program.FirstProgramDescription);
            Realm.DeleteRealm(config);
        }

        private class StoredData : IDataService
        {
            private readonly Realm _realm;

            public StoredData(Realm realm) => _realm = realm;

            public Realm GetInstance() => _realm;

            public void DropCache() => throw new NotSupportedException();

            public void DropProgramsCache() => throw new NotSupportedException();

            public void DropUserCache() => throw new NotSupportedException();

            public void DropDevicesCache() => throw new NotSupportedException();

            public void DropDatabase() => throw new NotSupportedException();

            public void CompactDatabase() => throw new NotSupportedException();
        }
    }
}
