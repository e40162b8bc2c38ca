using System;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Splat;
using Xunit;

namespace QuataNia.Tests
{
    /// <summary>
    /// Checks which category and module names a program reports as its first and second
    /// descriptions. The program is stored in a temporary Realm-backed data service registered
    /// through Splat.
    /// </summary>
    public class ProgramDescriptionTests
    {
        [Fact]
        public void DescriptionsComeFromTheProgramsOwnCategoryOfTheOrderWithItsFirstModule()
        {
            var data = new TempStore();
            // A fresh resolver makes the model resolve this test's data service rather than one
            // registered by an earlier app start.
            Locator.SetLocator(new ModernDependencyResolver()); // not the container of an app a phone test started
            Locator.CurrentMutable.RegisterConstant<IDataService>(data);
            var realm = data.GetInstance();
            var start = new Category { Name = "Start", Order = 0 };
            start.CategoryModules.Add(new Module { Name = "Warm-up" });
            var program = new Program { Id = 1 };
            program.Categories.Add(start);
            program.Categories.Add(new Category { Name = "Back", Order = 40 });
            var other = new Program { Id = 2 };
            other.Categories.Add(new Category { Name = "Shoulders", Order = 30 });
            // Realm only accepts additions inside a write transaction.
            realm.Write(() =>
            {
                realm.Add(program);
                realm.Add(other);
            });

            // Another program's Shoulders category, at order 30, is not used, so only this
            // program's own categories count.
            Assert.Equal(Tuple.Create("Start", "Warm-up"), program.FirstProgramDescription);
            // The second element is empty when the category has no modules.
            Assert.Equal(Tuple.Create("Back", ""), program.SecondProgramDescription);

            realm.Write(() => program.Categories.Add(new Category { Name = "Neck", Order = 30 }));
            // After Neck is added at order 30, it is expected first instead of Start, with an
            // empty module name.
            Assert.Equal(Tuple.Create("Neck", ""), program.FirstProgramDescription);

            program.IsEndWeek = true;
            // An end week clears both names.
            Assert.Equal(Tuple.Create("", ""), program.FirstProgramDescription);
            data.DropDatabase();
        }
    }
}
