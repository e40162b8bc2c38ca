using Realms;

namespace QuataNia.Model
{
    /// <summary>
    /// One numbered hint shown on a challenge page.
    /// </summary>
    public class ChallengeHint : RealmObject
    {
        public string Number { get; set; }

        public string Text { get; set; }
    }
}
