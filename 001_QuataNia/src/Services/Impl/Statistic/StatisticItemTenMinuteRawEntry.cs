using System;
using Newtonsoft.Json;
using Realms;

namespace QuataNia.Services.Impl.Statistic
{
    /// <summary>
    /// One record of the clip's event log (a StatisticIdsEnum id, its time, its value), kept in Realm; cleared by
    /// the schema 21 migration and with the user cache. IsSent: the backend has it.
    /// On the wire (the backend's event route): statistic_id, date, value.
    /// </summary>
    public class StatisticItemTenMinuteRawEntry : RealmObject
    {
        /// <summary>Id and Unix time: the clip logs one record of an id at a time.</summary>
        [PrimaryKey]
        [JsonIgnore]
        public string Key { get; set; }

        [JsonProperty("statistic_id")]
        public int StatisticId { get; set; }

        [JsonProperty("date")]
        public DateTimeOffset Date { get; set; }

        [JsonProperty("value")]
        public int Value { get; set; }

        [JsonIgnore]
        public bool IsSent { get; set; }

        public static string KeyOf(int statisticId, DateTimeOffset date) => $"{statisticId}|{date.ToUnixTimeSeconds()}";
    }
}
