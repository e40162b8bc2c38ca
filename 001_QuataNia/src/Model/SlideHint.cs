/*
 * SlideHint is a Realm-persisted hint text with a link back to a slide, using the same pattern as
 * Slide: backing fields while unmanaged, Realm accessors once managed. Its nested helper writes
 * the text and the slide link when the hint is added. PositionNumber is transient view data.
 */
using Newtonsoft.Json;
using Realms;
using Realms.Schema;

namespace QuataNia.Model
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class SlideHint : RealmObject
    {
        /// <summary>
        /// These backing fields are used only while the hint is unmanaged; CopyToRealm copies them
        /// into the Realm.
        /// </summary>
        private string _text;
        private Slide _slide;

        [Preserve]
        public SlideHint()
        {
        }

        /// <summary>
        /// The setter writes the field and raises PropertyChanged when unmanaged; when managed, it
        /// writes through SetStringValue, which requires a write transaction.
        /// </summary>
        [Preserve, WovenProperty]
        public string Text
        {
            get => IsManaged ? GetStringValue(nameof(Text)) : _text;
            set
            {
                if (!IsManaged)
                {
                    _text = value;
                    RaisePropertyChanged(nameof(Text));
                    return;
                }
                SetStringValue(nameof(Text), value);
            }
        }

        [Preserve, WovenProperty]
        public Slide Slide
        {
            get => IsManaged ? GetObjectValue<Slide>(nameof(Slide)) : _slide;
            set
            {
                if (!IsManaged)
                {
                    _slide = value;
                    RaisePropertyChanged(nameof(Slide));
                    return;
                }
                SetObjectValue(nameof(Slide), value);
            }
        }


        /// <summary>
        /// This is a plain auto-property excluded from both Realm and JSON, and it raises no change
        /// notification. Its value is not stored.
        /// </summary>
        [JsonIgnore, Ignored]
        public int PositionNumber { get; set; }

        #region Woven Helper

        [Preserve]
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
        {
            [Preserve]
            public RealmHelper()
            {
            }

            public RealmObject CreateInstance() => new SlideHint();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
            {
                // Text follows the skipDefaults rule: a null text is written only when defaults
                // are not skipped.
                var target = (SlideHint)instance;

                if (!skipDefaults || target._text != null)
                    target.Text = target._text;

                // A non-null slide is added to the Realm with the hint's update flag before it is
                // linked. The link is assigned even when it is null, which clears any stored one.
                if (target._slide != null)
                {
                    target.Realm.Add(target._slide, update: update);
                }
                target.Slide = target._slide;
            }

            /// <summary>
            /// SlideHint has no primary key, so this always returns false.
            /// </summary>
            [Preserve]
            public bool TryGetPrimaryKeyValue(RealmObject instance, out object value)
			{
                value = default!;
				return false;
			}
		}

        #endregion
    }
}
