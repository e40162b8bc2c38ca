/*
 * Tests ExerciseEventScheduler against a TempStore. Its constructor stores the default schedule,
 * and ScheduleNextEvent sets NextEventAt from the stored windows. Each test drops its database at
 * the end.
 */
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
            // Window times are stored as TimeSpan ticks from midnight, so the defaults read as
            // 10:00 to 10:30, 14:00 to 14:30 and 15:30 to 16:00.
            Assert.Equal(new[] { (10.0, 10.5), (14.0, 14.5), (15.5, 16.0) }, stored.SchedulerEvents
                .Select(e => (TimeSpan.FromTicks(e.TimeToStart).TotalHours, TimeSpan.FromTicks(e.TimeToEnd).TotalHours)));

            // With one window removed, constructing again still leaves two, so the defaults are
            // stored only when no schedule exists yet.
            data.GetInstance().Write(() => stored.SchedulerEvents.RemoveAt(0));
            new ExerciseEventScheduler(data);
            Assert.Equal(2, data.GetInstance().All<ExerciseScheduler>().Single().SchedulerEvents.Count);
            data.DropDatabase();
        }

        [Fact]
        public void TheTimerWaitsTheWholeHoursAndMinutesToTheNextWindow()
        {
            // A window an hour and five minutes from now; late in the evening it would fall on the next day.
            var start = DateTime.Now.TimeOfDay.Add(TimeSpan.FromMinutes(65));
            // From 22:25 on the start would be 23:30 or later, and its 30-minute window would
            // reach midnight, so the test returns.
            if (start.TotalHours >= 23.5)
                return;
            var data = new TempStore();
            var scheduler = new ExerciseEventScheduler(data);
            var stored = data.GetInstance().All<ExerciseScheduler>().Single();
            data.GetInstance().Write(() =>
            {
                stored.SchedulerEvents.Clear();
                stored.SchedulerEvents.Add(new SchedulerEvent { TimeToStart = start.Ticks, TimeToEnd = start.Add(TimeSpan.FromMinutes(30)).Ticks });
            });

            scheduler.ScheduleNextEvent();
            // The seconds are dropped, so a window at 14:37:42 is expected at 14:37:00 today, give
            // or take two seconds.
            var expected = DateTime.Today.AddHours(start.Hours).AddMinutes(start.Minutes);
            Assert.InRange(scheduler.NextEventAt.Value, expected.AddSeconds(-2), expected.AddSeconds(2));
            // Stops the scheduler's timer before the store is dropped.
            scheduler.StopScheduler();
            data.DropDatabase();
        }
    }
}
