using System;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    public class ProgramDescriptionTests
    {
        [Fact]
        public void DescriptionsComeFromTheStoredCategoryOfTheOrderWithItsFirstModule()
        {
            var data = new TempStore();
            Locator.SetLocator(new ModernDependencyResolver()); // a phone test may have left the app's container
            Locator.CurrentMutable.RegisterConstant<IDataService>(data);
            var realm = data.GetInstance();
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
            data.DropDatabase();
        }
    }
}
