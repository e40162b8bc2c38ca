/*
 * Turns stored daily time windows into timed events: ExerciseSchedulerStarted when a window opens
 * and ExerciseSchedulerFinished when it closes, published through ExerciseStatusChanged.
 * ScheduleNextEvent picks the first window today that is neither over nor already ended, and
 * starts one timer for its start or its end. When the timer fires, the callback publishes the
 * event, stops the timer, stamps the end time after a finished window and schedules again, so at
 * most one timer is pending. The constructor seeds default windows when no scheduler named
 * OfficeExercise is stored.
 */
using System;
using Autofac.Core;
using QuataNia.Common;
using QuataNia.Model;
using QuataNia.Services.Interfaces;
using Realms;
using System.Linq;
using System.Reactive.Subjects;

namespace QuataNia.Services.Impl
{
    public class ExerciseEventScheduler : IExerciseEventScheduler
    {
        private readonly IDataService _dataService;
        private RepeatableTimer _timer;

        public bool IsSchedulerInProgress => _timer != null;

        /// <summary>
        /// When the pending timer fires (local time); null while none is pending.
        /// </summary>
        internal DateTime? NextEventAt { get; private set; }
        
        public Subject<EventType> ExerciseStatusChanged { get; set; }
        public ExerciseEventScheduler(IDataService dataService)
        {
            _dataService = dataService;
            ExerciseStatusChanged = new Subject<EventType>();

            InitExerciseSchedulerData();
        }

        /// <inheritdoc />
        public void ScheduleNextEvent()
        {
            // A pending timer means the next event is already set. A new schedule needs the timer
            // stopped first, as OnExerciseStatusChanged and CancelCurrentSchedul do.
            if (_timer != null) return;

            var eventSchedulerData = _dataService.GetInstance().All<ExerciseScheduler>()
                .FirstOrDefault(x => x.IsActive == true);
            if (eventSchedulerData == null) return;
            var now = DateTime.Now;
            foreach (var schedulerEvent in eventSchedulerData.SchedulerEvents.OrderBy(x => x.TimeToStart))
            {
                var startTimeSpan = TimeSpan.FromTicks(schedulerEvent.TimeToStart);
                var endTimeSpan = TimeSpan.FromTicks(schedulerEvent.TimeToEnd);

                // Only the hour and minute of the stored ticks are used, placed on today's date.
                var startTime = now.Date.AddHours(startTimeSpan.Hours).AddMinutes(startTimeSpan.Minutes);
                var endTime = now.Date.AddHours(endTimeSpan.Hours).AddMinutes(endTimeSpan.Minutes);

                // A window that contains the last end time was already finished or cancelled
                // today, so it is skipped. Windows whose end has passed fall through both checks
                // below, and if every window has passed, no timer is set.
                if (eventSchedulerData.LastEndTimestamp.LocalDateTime >= startTime)
                {
                    if (eventSchedulerData.LastEndTimestamp.LocalDateTime <= endTime)
                    {
                        continue;
                    }
                }

                if (now < startTime)
                {
                    var startDelay = startTime - now;
                    // The delay keeps the whole hours, minutes and seconds of the difference.
                    // Example: at 09:15:20.5, the 10:00 window gives 44 min 39 s.
                    var startDelayTimeSpan = TimeSpan.FromHours(startDelay.Hours);
                    startDelayTimeSpan = startDelayTimeSpan.Add(TimeSpan.FromMinutes(startDelay.Minutes));
                    var delay = startDelayTimeSpan.Add(TimeSpan.FromSeconds(startDelay.Seconds));

                    StartTimer(delay, EventType.ExerciseSchedulerStarted);
                    break;
                }

                if (now >= startTime && now < endTime)
                {
                    var endDelay = endTime - now;

                    var endDelayTimeSpan = TimeSpan.FromHours(endDelay.Hours);
                    endDelayTimeSpan = endDelayTimeSpan.Add(TimeSpan.FromMinutes(endDelay.Minutes));
                    var delay = endDelayTimeSpan.Add(TimeSpan.FromSeconds(endDelay.Seconds));

                    // Inside an open window, the start event is raised at once and the timer waits
                    // only for the end.
                    ExerciseStatusChanged?.OnNext(EventType.ExerciseSchedulerStarted);
                    StartTimer(delay, EventType.ExerciseSchedulerFinished);
                    break;
                }
            }
        }


        /// <inheritdoc />
        public void StopScheduler()
        {
            StopTimer();
        }

        /// <inheritdoc />
        public void CancelCurrentSchedul()
        {
            StopTimer();
            // Stamping the end time now makes the current window match the skip check. Example:
            // cancelled at 10:10 in the 10:00 to 10:30 window, the next timer aims at 14:00, 3 h
            // 50 min away.
            SetEndTimestamp();
            ScheduleNextEvent();
        }

        #region Private

        private void StartTimer(TimeSpan delay, EventType eventType)
        {
            if (_timer == null)
            {
                // NextEventAt is set together with the timer and cleared in StopTimer, so it is
                // null exactly when no timer is pending.
                NextEventAt = DateTime.Now + delay;
                _timer = new RepeatableTimer(delay, delay,
                    () =>
                    {
                        ExerciseStatusChanged?.OnNext(eventType);
                        OnExerciseStatusChanged(eventType);
                    });
            }
        }

        private void OnExerciseStatusChanged(EventType eventType)
        {
            // The timer must be cleared first, because ScheduleNextEvent does nothing while one is
            // pending.
            StopTimer();
            if (eventType == EventType.ExerciseSchedulerFinished)
            {
                SetEndTimestamp();
            }

            ScheduleNextEvent();
        }

        private void StopTimer()
        {
            _timer?.StopTimer();
            _timer = null;
            NextEventAt = null;
        }

        private void SetEndTimestamp()
        {
            var db = _dataService.GetInstance();
            // This looks the scheduler up by name, while ScheduleNextEvent takes the first active
            // one.
            var eventSchedulerData = db.All<ExerciseScheduler>()
                .FirstOrDefault(x => x.Name == "OfficeExercise");
            if (eventSchedulerData == null) return;
            db.Write(() => { eventSchedulerData.LastEndTimestamp = DateTimeOffset.Now; });
        }

        private void InitExerciseSchedulerData()
        {
            var dataInstance = _dataService.GetInstance();
            var schedulerData = dataInstance.All<ExerciseScheduler>()
                .FirstOrDefault(x => x.Name == "OfficeExercise");
            if (schedulerData == null)
            {
                dataInstance.Write(() => { dataInstance.Add(GetSchedulerData()); });
            }
        }
        

        private ExerciseScheduler GetSchedulerData()
        {
            var scheduler = new ExerciseScheduler()
            {
                Name = "OfficeExercise",
                IsActive = true
            };

            // The default windows are 10:00 to 10:30, 14:00 to 14:30 and 15:30 to 16:00, each
            // stored as ticks of a time of day.
            scheduler.SchedulerEvents.Add(new SchedulerEvent()
            {
                TimeToStart = TimeSpan.FromHours(10).Ticks,
                TimeToEnd = TimeSpan.FromHours(10).Add(TimeSpan.FromMinutes(30)).Ticks
            });

            scheduler.SchedulerEvents.Add(new SchedulerEvent()
            {
                TimeToStart = TimeSpan.FromHours(14).Ticks,
                TimeToEnd = TimeSpan.FromHours(14).Add(TimeSpan.FromMinutes(30)).Ticks
            });

            scheduler.SchedulerEvents.Add(new SchedulerEvent()
            {
                TimeToStart = TimeSpan.FromHours(15).Add(TimeSpan.FromMinutes(30)).Ticks,
                TimeToEnd = TimeSpan.FromHours(16).Ticks
            });

            return scheduler;
        }

        #endregion
    }
}
