/*
 * Holds the settings a platform renderer reads to play a video; the view has no drawing or
 * playback logic of its own. Source is a string read according to SourceType, which defaults to a
 * full URI, and IsActvated starts out true.
 */
using QuataNia.Common.Enums;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A video played by the platform renderer from Source, a full URI or a local path
    /// (SourceType); it plays while IsActvated.
    /// </summary>
    public class Video : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(string), typeof(Video), default(string), BindingMode.OneWay);

        public static readonly BindableProperty SourceTypeProperty =
            BindableProperty.Create(nameof(SourceType), typeof(VideoSourceType), typeof(Video), VideoSourceType.FullUri, BindingMode.OneWay);

        /// <summary>
        /// None of the three properties has a change callback, so nothing in this class reacts when
        /// they change.
        /// </summary>
        public static readonly BindableProperty IsActvatedProperty =
            BindableProperty.Create(nameof(IsActvated), typeof(bool), typeof(Video), true, BindingMode.OneWay);

        public string Source
        {
            get => (string)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public VideoSourceType SourceType
        {
            get => (VideoSourceType)GetValue(SourceTypeProperty);
            set => SetValue(SourceTypeProperty, value);
        }

        public bool IsActvated
        {
            get => (bool)GetValue(IsActvatedProperty);
            set => SetValue(IsActvatedProperty, value);
        }
    }
}
