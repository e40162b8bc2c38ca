/*
 * Describes a training program as a Realm-stored object that Newtonsoft.Json fills from snake_case
 * keys such as "corepoints" and "program_week". Ignored properties live only in memory, and
 * JsonIgnore ones stay out of JSON; IsStarted is stored but not serialized. Both description
 * properties go through GetCategoryByOrder, which picks a category by its Order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Realms;
using Splat;

namespace QuataNia.Model
{
    [Preserve(AllMembers = true)]
    public class Program : RealmObject
    {
        [Preserve]
        public Program() : base()
        {
        }

        [JsonProperty("id")]
        [Realms.PrimaryKey][Preserve] public int Id { get; set; }

        [JsonProperty("name")]
        [Preserve] public string Name { get; set; }

        [JsonProperty("corepoints")]
        [Preserve] public int Corepoints { get; set; }
        [JsonProperty("duration")]
        [Preserve] public int Duration { get; set; }
        [JsonProperty("is_finished")]
        [Preserve] public bool IsFinished { get; set; }
        [JsonProperty("user_duration")]
        [Preserve] public int UserDuration { get; set; }
        [JsonProperty("program_week")]
        [Preserve] public int ProgramWeekNumber { get; set; }
        [JsonProperty("finished_at")]
        [Preserve] public string FinishedAt { get; set; }
        [JsonProperty("started_at")]
        [Preserve] public DateTimeOffset StartedAt { get; set; }

        /// <summary>
        /// Not saved to the realm, so it must be set again after the object is read back.
        /// </summary>
        [Ignored]
        public int DayNumber { get; set; }

        /// <summary>
        /// Prefers the category with Order 30 and falls back to Order 0; with Orders {0, 10} it
        /// yields the Order 0 category.
        /// </summary>
        [Ignored][JsonIgnore] public Tuple<string,string> FirstProgramDescription => GetCategoryByOrder(30, 0);
        /// <summary>
        /// Order 40 with no fallback, so Orders {0, 30} yield ("", "").
        /// </summary>
        [Ignored][JsonIgnore] public Tuple<string, string> SecondProgramDescription => GetCategoryByOrder(40);


        [JsonIgnore]
        [Preserve] public bool IsStarted { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsLastProgram { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsFirstProgram { get; set; }

        [Ignored]
        [JsonIgnore]
        public bool IsEndWeek { get; set; }

        /// <summary>
        /// Has no setter, so callers change the list's contents rather than replace it.
        /// </summary>
        [JsonProperty("categories")]
        [Preserve] public IList<Category> Categories { get; }

        /// <summary>
        /// Each name gets a trailing space; null or empty Categories give "".
        /// </summary>
        [Ignored][JsonIgnore] public string CategoriesNamess
        {
            get
            {
                var builder = new StringBuilder();
                if (Categories != null)
                {
                    foreach(var  category in Categories)
                    {
                        builder.Append(category.Name + " ");
                    }
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Returns (category name, first module name), using "" for any missing part, including a
        /// category without modules.
        /// </summary>
        private Tuple<string, string> GetCategoryByOrder(int order, int? defaultorder = null)
        {
            // IsValid turns false once the object is deleted or its realm closed; this check runs
            // before Categories is read.
            if (IsValid == false || IsEndWeek)
            {
                return new Tuple<string, string>("", "");
            }
            // Searches only this program's Categories.
            var categories = Categories?.ToList();
            if (categories == null || !categories.Any())
            {
                return new Tuple<string, string>("", "");
            }
            Category cat = categories.Find(x => x.Order.Equals(order));
            if (cat == null && defaultorder.HasValue)
            {
                cat = categories.Find(x => x.Order.Equals(defaultorder));
            }

            if (cat == null)
            {
                return new Tuple<string, string>("","");
            }
            var firstModule = cat.CategoryModules.FirstOrDefault();
            return new Tuple<string, string>(cat.Name, firstModule != null ? firstModule.Name : "");
        }

    }
}
