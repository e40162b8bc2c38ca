/*
 * Stores one day's progress value in Realm, keyed by an integer Id and tagged with week and
 * weekday numbers.
 */
using System;
using Realms;

namespace QuataNia.Model
{
    public class OfficeCoachDayProgress : RealmObject
    {
        [PrimaryKey]
        public int Id { get; set; }
        public DateTimeOffset Day  {get; set;}
        public float Progress { get; set; }

        public int DayOfWeek { get; set; } 

        public int WeekNumber { get; set; }

    }
}
