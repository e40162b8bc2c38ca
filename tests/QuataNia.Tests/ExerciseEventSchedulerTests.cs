using System;
using System.Linq;
using QuataNia.Model;
using QuataNia.Services.Impl;
using Xunit;

namespace QuataNia.Tests
{
    public class ExerciseEventSchedulerTests
    {
        [Fact]
        public void TheDefaultWindowsAreStoredOnceAndAStoredScheduleIsKept()
        {
            var data = new TempStore();
            new ExerciseEventScheduler(data);
            var stored = data.GetInstance().All<ExerciseScheduler>().Single();

            Assert.Equal("OfficeExercise", stored.Name);
            Assert.True(stored.IsActive);
            Assert.Equal(new[] { (10.0, 10.5), (14.0, 14.5), (15.5, 16.0) }, stored.SchedulerEvents
                .Select(e => (TimeSpan.FromTicks(e.TimeToStart).TotalHours, TimeSpan.FromTicks(e.TimeToEnd).TotalHours)));

            data.GetInstance().Write(() => stored.SchedulerEvents.RemoveAt(0));
            new ExerciseEventScheduler(data);
            Assert.Equal(2, data.GetInstance().All<ExerciseScheduler>().Single().SchedulerEvents.Count);
            data.DropDatabase();
        }
    }
}
