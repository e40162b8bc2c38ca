/*
 * Adds four one-way bindable flags to the Video control for the Android renderer to read. By
 * default the source is not a resource, controls show, and the video neither loops nor fills the
 * screen.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// The Android video: Source may name a raw resource of the app (IsFromResource), it can
    /// loop, show the player controls and go full screen.
    /// </summary>
    public class AndroidSurfaceVideoView : Video
    {
        /// <summary>
        /// With the default false, Source is used as given rather than as a resource name.
        /// </summary>
        public static readonly BindableProperty IsFromResourceProperty =
            BindableProperty.Create(nameof(IsFromResource), typeof(bool), typeof(AndroidSurfaceVideoView), false, BindingMode.OneWay);

        /// <summary>
        /// The only flag that defaults to true, so player controls appear unless a page sets this
        /// to false.
        /// </summary>
        public static readonly BindableProperty IsControlsVisibleProperty =
            BindableProperty.Create(nameof(IsControlsVisible), typeof(bool), typeof(AndroidSurfaceVideoView), true, BindingMode.OneWay);

        public static readonly BindableProperty LoopProperty =
            BindableProperty.Create(nameof(Loop), typeof(bool), typeof(AndroidSurfaceVideoView), false, BindingMode.OneWay);

        public static readonly BindableProperty FullScreenProperty =
            BindableProperty.Create(nameof(FullScreen), typeof(bool), typeof(AndroidSurfaceVideoView), false, BindingMode.OneWay);

        /// <summary>
        /// Each property only wraps GetValue and SetValue, so it can be set from XAML, styles or
        /// bindings.
        /// </summary>
        public bool IsFromResource
        {
            get => (bool)GetValue(IsFromResourceProperty);
            set => SetValue(IsFromResourceProperty, value);
        }

        public bool IsControlsVisible
        {
            get => (bool)GetValue(IsControlsVisibleProperty);
            set => SetValue(IsControlsVisibleProperty, value);
        }

        public bool Loop
        {
            get => (bool)GetValue(LoopProperty);
            set => SetValue(LoopProperty, value);
        }

        public bool FullScreen
        {
            get => (bool)GetValue(FullScreenProperty);
            set => SetValue(FullScreenProperty, value);
        }
    }
}
