// Stand-in for Android.Views of Mono.Android: views and view groups that hold the state the app reads back
// (children, size, side padding, visibility, layout parameters), and a window that keeps its flags. Nothing is
// drawn: the phone's screen shows the Forms pages.
using System;
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 1,
        Center = 17,
        Fill = 119,
        Start = 8388611,
        End = 8388613,
    }

    public enum LayoutInDisplayCutoutMode
    {
        Default = 0,
    }

    [Flags]
    public enum SoftInput
    {
        AdjustResize = 16,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        Visible = 0,
    }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        Fullscreen = 4,
        LightNavigationBar = 16,
        LayoutStable = 256,
        LayoutHideNavigation = 512,
        LayoutFullscreen = 1024,
        LightStatusBar = 8192,
    }

    public enum TextAlignment
    {
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
    }

    public enum ViewStates
    {
        Visible = 0,
        Gone = 8,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        Fullscreen = 1024,
        ForceNotFullscreen = 2048,
        HardwareAccelerated = 16777216,
        TranslucentStatus = 67108864,
        TranslucentNavigation = 134217728,
        DrawsSystemBarBackgrounds = int.MinValue,
    }

    public interface IViewParent
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        /// <summary>
        /// Never raised here, since no layout pass runs.
        /// </summary>
        public event EventHandler GlobalLayout;
    }

    public class View : Java.Lang.Object
    {
        protected View()
        {
        }

        public View(Context context) => Context = context;

        public Context Context { get; }
        public int Id { get; set; }
        public bool Focusable { get; set; }
        public float Alpha { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public int Width { get; private set; }
        public int Height { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingRight { get; private set; }
        public ColorStateList BackgroundTintList { get; set; }
        public StateListAnimator StateListAnimator { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public ViewStates Visibility { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        public View RootView => Parent is View parent ? parent.RootView : this;

        public virtual View FindViewById(int id) => Id == id ? this : null;

        public void Layout(int l, int t, int r, int b)
        {
            Width = r - l;
            Height = b - t;
            // Here changed is always true; Android passes true only when the size or position
            // changed.
            OnLayout(true, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public bool GetWindowVisibleDisplayFrame(Rect outRect)
        {
            // Gives the root view's size and leaves Left and Top as they were; on a device the
            // frame leaves out the status bar and the keyboard.
            outRect.Right = RootView.Width;
            outRect.Bottom = RootView.Height;
            return true;
        }

        public bool RequestFocus() => Focusable && Visibility == ViewStates.Visible;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            // Top and bottom padding are dropped; Android keeps all four sides.
            PaddingLeft = left;
            PaddingRight = right;
        }

        public void SetBackground(Drawable background)
        {
        }

        public void SetBackgroundColor(Color color)
        {
        }

        public void SetWillNotDraw(bool willNotDraw)
        {
        }

        public void Invalidate()
        {
        }

        public void RequestLayout()
        {
        }

        public virtual int[] OnCreateDrawableState(int extraSpace) => new int[extraSpace];

        public void RefreshDrawableState() => OnCreateDrawableState(0);

        // Copies the extra states into the free (zero) slots at the end of the base states.
        public static int[] MergeDrawableStates(int[] baseState, int[] additionalState)
        {
            var last = baseState.Length - 1;
            while (last >= 0 && baseState[last] == 0)
                last--;
            Array.Copy(additionalState, 0, baseState, last + 1, additionalState.Length);
            return baseState;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup()
        {
        }

        public ViewGroup(Context context) : base(context)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public void AddView(View child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            _children.Remove(child);
            child.Parent = null;
        }

        public override View FindViewById(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
                if (child.FindViewById(id) is View found)
                    return found;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Margins are not kept.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom)
            {
            }
        }
    }

    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context)
        {
        }

        public ISurfaceHolder Holder { get; } = new SurfaceHolder();

        public void SetZOrderMediaOverlay(bool isMediaOverlay)
        {
        }

        // This machine has no surface to create, so no callback is ever called.
        private sealed class SurfaceHolder : ISurfaceHolder
        {
            public void AddCallback(ISurfaceHolderCallback callback)
            {
            }

            public void RemoveCallback(ISurfaceHolderCallback callback)
            {
            }
        }
    }

    public class WindowManagerLayoutParams : Java.Lang.Object
    {
        public WindowManagerFlags Flags { get; set; }
        public LayoutInDisplayCutoutMode LayoutInDisplayCutoutMode { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        public View DecorView { get; } = new Android.Widget.FrameLayout(null);
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

        public void SetSoftInputMode(SoftInput mode)
        {
        }

        public void SetStatusBarColor(Color color)
        {
        }

        public void SetNavigationBarColor(Color color)
        {
        }
    }
}
