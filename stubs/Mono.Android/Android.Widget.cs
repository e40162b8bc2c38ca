// Stand-in for Android.Widget of Mono.Android: the widgets the app uses; nothing is drawn.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface ICheckable
    {
        bool Checked { get; set; }
        void Toggle();
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Both arguments are ignored and nothing is tinted, where Android's ImageView tints its
        /// drawable with this color and mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class TextView : View
    {
        protected TextView()
        {
        }

        public TextView(Context context) : base(context)
        {
        }

        public GravityFlags Gravity { get; set; }
        public PaintFlags PaintFlags { get; set; }

        /// <summary>
        /// The limit is ignored, where Android's TextView shows at most this many lines.
        /// </summary>
        public void SetMaxLines(int maxLines)
        {
        }

        public void SetTextColor(Color color)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context)
        {
        }

        public bool Indeterminate { get; set; }
        public ColorStateList ProgressTintList { get; set; }
        public ColorStateList ProgressBackgroundTintList { get; set; }
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context)
        {
        }
    }

    // Playback is the device's part.
    public class VideoView : SurfaceView
    {
        public VideoView(Context context) : base(context)
        {
        }

        public void SetVideoPath(string path)
        {
        }

        public void SetVideoURI(Android.Net.Uri uri)
        {
        }

        public void SetMediaController(MediaController controller)
        {
        }

        /// <summary>
        /// The listener is dropped and never called, where Android's VideoView calls it once the
        /// media is prepared.
        /// </summary>
        public void SetOnPreparedListener(MediaPlayer.IOnPreparedListener listener)
        {
        }

        public void SetOnErrorListener(MediaPlayer.IOnErrorListener listener)
        {
        }

        public void Start()
        {
        }
    }
}
