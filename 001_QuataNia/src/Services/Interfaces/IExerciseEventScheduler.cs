/*
 * Contract that schedules exercise events one at a time, publishes EventType changes through a
 * subject, and tells whether scheduling is running.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using QuataNia.Services.Impl;

namespace QuataNia.Services.Interfaces
{
    public interface IExerciseEventScheduler
    {
        Subject<EventType> ExerciseStatusChanged { get; set; }

        void ScheduleNextEvent();

        void StopScheduler();

        void CancelCurrentSchedul();

        bool IsSchedulerInProgress { get; }
    }
}
