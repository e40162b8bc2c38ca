using System;
using System.Collections.Generic;
using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// The stored exercise schedule: its events and when the last one ended.
    /// </summary>
    public class ExerciseScheduler : RealmObject
    {
        public string Name { get; set; }

        public bool IsActive { get; set; }

        public DateTimeOffset LastEndTimestamp { get; set; }

        public IList<SchedulerEvent> SchedulerEvents { get; }
    }
}
