/*
 * Slide is a Realm-persisted record of one slide: its title, description, video links, thumbnail,
 * hints and device, with JSON names mapped onto the persisted properties. Each stored property
 * uses its backing field while the object is unmanaged and goes through the Realm once it is
 * managed. The nested RealmHelper copies those fields into the Realm when the slide is added.
 * Stored file paths are kept relative and are joined to a platform root directory on read. Two
 * unpersisted properties serve the view.
 */
using QuataNia.Services.Interfaces;
using Newtonsoft.Json;
using Realms;
using Realms.Schema;
using System;
using System.Collections.Generic;
using System.IO;
using Xamarin.Forms;

namespace QuataNia.Model
{
    [Preserve(AllMembers = true)]
    [Woven(typeof(RealmHelper))]
    public class Slide : RealmObject
    {
        #region Fields

        /// <summary>
        /// These backing values hold state only while the slide is unmanaged.
        /// RealmHelper.CopyToRealm moves them into the Realm when the slide is added, and after
        /// that the accessors stop reading them, except _hints (see Hints).
        /// </summary>
        private string _videoPortraitPath;
        private string _videoLandscapePath;
        private string _thumbnailPath;
        private string _title;
        private IList<SlideHint> _hints;
        private string _thumbnail;
        private string _description;
        private string _portraitVideoLink;
        private string _landscapeVideoLink;
        private DeviceInfo _device;
        private bool _isCurrent;

        #endregion

        /// <summary>
        /// RealmHelper.CreateInstance uses this parameterless constructor, and Preserve keeps the
        /// linker from stripping it.
        /// </summary>
        [Preserve]
        public Slide()
        {
        }

        #region Private Properties

        /// <summary>
        /// The three path properties are private and JsonIgnore'd. They are persisted in the Realm
        /// under these underscored names, and callers reach them only through the *FilePath
        /// wrappers below, which add the root directory.
        /// </summary>
        [JsonIgnore, Preserve, WovenProperty]
        private string VideoPortraitPath_
        {
            get => IsManaged ? GetStringValue(nameof(VideoPortraitPath_)) : _videoPortraitPath;
            // An unmanaged object raises PropertyChanged here itself. A managed write goes through
            // SetStringValue, which Realm only allows inside a write transaction.
            set
            {
                if (!IsManaged)
                {
                    _videoPortraitPath = value;
                    RaisePropertyChanged(nameof(VideoPortraitPath_));
                    return;
                }
                SetStringValue(nameof(VideoPortraitPath_), value);
            }
        }

        [JsonIgnore, Preserve, WovenProperty]
        private string VideoLandscapePath_
        {
            get => IsManaged ? GetStringValue(nameof(VideoLandscapePath_)) : _videoLandscapePath;
            set
            {
                if (!IsManaged)
                {
                    _videoLandscapePath = value;
                    RaisePropertyChanged(nameof(VideoLandscapePath_));
                    return;
                }
                SetStringValue(nameof(VideoLandscapePath_), value);
            }
        }

        [JsonIgnore, Preserve, WovenProperty]
        private string ThumbnailPath_
        {
            get => IsManaged ? GetStringValue(nameof(ThumbnailPath_)) : _thumbnailPath;
            set
			{
                if (!IsManaged)
                {
                    _thumbnailPath = value;
                    RaisePropertyChanged(nameof(ThumbnailPath_));
					return;
				}
                SetStringValue(nameof(ThumbnailPath_), value);
			}
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// JsonProperty maps the snake-case JSON keys (title, hints, thumbnail, description,
        /// video_portrait, video_landscape) onto these persisted properties.
        /// </summary>
        [Preserve, WovenProperty, JsonProperty("title")]
        public string Title
        {
            get => IsManaged ? GetStringValue(nameof(Title)) : _title;
            set
			{
                if (!IsManaged)
                {
                    _title = value;
                    RaisePropertyChanged(nameof(Title));
					return;
				}
                SetStringValue(nameof(Title), value);
			}
        }

        /// <summary>
        /// This get-only list is cached in _hints: an unmanaged slide gets a plain List, and a
        /// managed one gets the Realm-backed list from GetListValue. Because the cache is kept, a
        /// list created before the slide was added would remain the plain list, so CopyToRealm
        /// clears _hints first.
        /// </summary>
        [Preserve, WovenProperty, JsonProperty("hints")]
        public IList<SlideHint> Hints
        {
            get
            {
                if (_hints == null)
                {
                    if (IsManaged)
                        _hints = GetListValue<SlideHint>(nameof(Hints));
                    else
                        _hints = new List<SlideHint>();
                }
                return _hints;
            }
        }

        [Preserve, WovenProperty, JsonProperty("thumbnail")]
        public string Thumbnail
        {
            get => IsManaged ? GetStringValue(nameof(Thumbnail)) : _thumbnail;
            set
			{
                if (!IsManaged)
                {
                    _thumbnail = value;
                    RaisePropertyChanged(nameof(Thumbnail));
					return;
				}
                SetStringValue(nameof(Thumbnail), value);
			}
        }

        [Preserve, WovenProperty, JsonProperty("description")]
        public string Description
        {
            get => IsManaged ? GetStringValue(nameof(Description)) : _description;
            set
			{
                if (!IsManaged)
                {
                    _description = value;
                    RaisePropertyChanged(nameof(Description));
					return;
				}
                SetStringValue(nameof(Description), value);
			}
        }

        [Preserve, WovenProperty, JsonProperty("video_portrait")]
        public string PortraitVideoLink
        {
            get => IsManaged ? GetStringValue(nameof(PortraitVideoLink)) : _portraitVideoLink;
            set
			{
                if (!IsManaged)
                {
                    _portraitVideoLink = value;
                    RaisePropertyChanged(nameof(PortraitVideoLink));
					return;
				}
                SetStringValue(nameof(PortraitVideoLink), value);
			}
        }

        [Preserve, WovenProperty, JsonProperty("video_landscape")]
        public string LandscapeVideoLink
        {
            get => IsManaged ? GetStringValue(nameof(LandscapeVideoLink)) : _landscapeVideoLink;
            set
			{
                if (!IsManaged)
                {
                    _landscapeVideoLink = value;
                    RaisePropertyChanged(nameof(LandscapeVideoLink));
					return;
				}
                SetStringValue(nameof(LandscapeVideoLink), value);
			}
        }

        /// <summary>
        /// The setter stores the raw value and the getter returns it joined to the root path, so
        /// the two differ: with root "/app", setting "v/a.mp4" reads back as "/app/v/a.mp4". Paths
        /// set here should therefore be relative to the root.
        /// </summary>
        [JsonIgnore]
        public string PortraitVideoFilePath
        {
            get => ReturnCorrectPath(VideoPortraitPath_);
            set => VideoPortraitPath_ = value;
        }

        [JsonIgnore]
        public string LandscapeVideoFilePath
        {
            get => ReturnCorrectPath(VideoLandscapePath_);
            set => VideoLandscapePath_ = value;
        }

        [JsonIgnore]
        public string ThumbnailFilePath
        {
            get => ReturnCorrectPath(ThumbnailPath_);
            set => ThumbnailPath_ = value;
        }

        /// <summary>
        /// Device is a linked Realm object. Its value reaches the Realm either through CopyToRealm
        /// when the slide is added or through a managed write here.
        /// </summary>
        [Preserve, WovenProperty]
        public DeviceInfo Device
        {
            get => IsManaged ? GetObjectValue<DeviceInfo>(nameof(Device)) : _device;
            set
            {
                if (!IsManaged)
                {
                    _device = value;
                    RaisePropertyChanged(nameof(Device));
                    return;
                }
                SetObjectValue(nameof(Device), value);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A null or empty stored path yields string.Empty rather than the bare root directory.
        /// Otherwise the path is combined with the root from the IRootDirectoryPath service, which
        /// needs an implementation registered with DependencyService before any path getter runs.
        /// </summary>
        private string ReturnCorrectPath(string forPath)
			{
				return !string.IsNullOrEmpty(forPath)
					? Path.Combine(DependencyService.Get<IRootDirectoryPath>().RootPath, forPath)
					: string.Empty;
			}

        #endregion

        #region View Specific Properties

        /// <summary>
        /// This is view-only state: Ignored keeps it out of the Realm schema and JsonIgnore keeps
        /// it out of JSON, so it lives only in this object instance and is never saved.
        /// </summary>
        [JsonIgnore, Ignored]
        public bool IsCurrent
		{
			get => _isCurrent;
			set
			{
				_isCurrent = value;
				RaisePropertyChanged(nameof(IsCurrent));
			}
        }

        /// <summary>
        /// A new FormattedString is built on every read, with one 14-point span per hint, numbered
        /// from 1. Each span except the last ends with newline, space, newline, so hints "A" and
        /// "B" give "1. A", a spacer line, then "2. B". Nothing in this class raises
        /// PropertyChanged for HintsString.
        /// </summary>
        [JsonIgnore, Ignored]
        public FormattedString HintsString
		{
			get
			{
                var fs = new FormattedString();
                int index = 1;
                foreach (var slideHint in Hints)
                {
                    var span = new Span();
                    span.Text = $"{index}. {slideHint.Text}";
                    if (index < Hints.Count)
						span.Text += System.Environment.NewLine + " " + System.Environment.NewLine;
                    span.FontSize = 14;
                    fs.Spans.Add(span);
                    index++;
                }

                return fs;
			}
        }

        #endregion

        #region Woven Helper

        /// <summary>
        /// This is Realm's weaving hook for Slide: it creates instances and copies unmanaged field
        /// values into Realm storage when a slide is added.
        /// </summary>
        [Preserve]
        private class RealmHelper : Realms.Weaving.IRealmObjectHelper
		{
            [Preserve]
            public RealmHelper()
            {
            }

			public RealmObject CreateInstance() => new Slide();

            [Preserve]
            public void CopyToRealm(RealmObject instance, bool update, bool skipDefaults)
			{
                var target = (Slide)instance;

                if (!skipDefaults || target._videoPortraitPath != null)
                    target.VideoPortraitPath_ = target._videoPortraitPath;

                if (!skipDefaults || target._videoLandscapePath != null)
                    target.VideoLandscapePath_ = target._videoLandscapePath;

                if (!skipDefaults || target._thumbnailPath != null)
                    target.ThumbnailPath_ = target._thumbnailPath;

                if (!skipDefaults || target._title != null)
                    target.Title = target._title;

                // Hints are copied from a snapshot. _hints is set to null so the Hints getter
                // fetches the managed list instead of returning the old plain list. The managed
                // list is cleared only when skipDefaults is false, so when it is true the
                // snapshot's hints are appended to the stored ones. Each hint is added to the
                // Realm before it is linked.
                if (!skipDefaults || target._hints != null)
                {
                    var snapshotOfHints = target._hints;
                    target._hints = null;

                    if (!skipDefaults)
                        target.Hints.Clear();
                    if (snapshotOfHints != null)
                    {
                        for (int i = 0; i < snapshotOfHints.Count; i++)
                        {
                            target.Realm.Add(snapshotOfHints[i], update: update);
                            target.Hints.Add(snapshotOfHints[i]);
                        }
                    }
                }

                if (!skipDefaults || target._thumbnail != null)
                    target.Thumbnail = target._thumbnail;

                if (!skipDefaults || target._description != null)
                    target.Description = target._description;

                if (!skipDefaults || target._portraitVideoLink != null)
                    target.PortraitVideoLink = target._portraitVideoLink;

                if (!skipDefaults || target._landscapeVideoLink != null)
                    target.LandscapeVideoLink = target._landscapeVideoLink;

                // Unlike the other fields, Device is assigned even when it is null, so adding a
                // slide without a device clears any stored link. A non-null device is first added
                // to the Realm with the same update flag.
                if (target._device != null)
                {
                    target.Realm.Add(target._device, update: update);
                }
                target.Device = target._device;
			}

            /// <summary>
            /// Slide has no primary key, so this always reports that none exists.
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
