// Stand-in for the renderer side of Xamarin.Forms.Platform.Android: the renderer base classes and the members
// renderers override. SetElement runs the pipeline a renderer expects (OnElementChanged, then
// OnElementPropertyChanged for each change of its element); each renderer creates its native control.
using System;
using System.ComponentModel;
using Android.Content;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AButton = Android.Widget.Button;
using AEditText = Android.Widget.EditText;
using AProgressBar = Android.Widget.ProgressBar;
using ATextView = Android.Widget.TextView;
using AWebView = Android.Webkit.WebView;
using AColor = Android.Graphics.Color;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : AViewGroup where TElement : VisualElement
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
        protected VisualElementRenderer()
        {
        }

        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        public AViewGroup ViewGroup => this;

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ViewRenderer(Context) instead.")]
        protected ViewRenderer()
        {
        }

        protected ViewRenderer(Context context) : base(context)
        {
        }

        public TNativeView Control { get; private set; }

        protected virtual TNativeView CreateNativeControl() => null;

        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (Control == null && e.NewElement != null && CreateNativeControl() is TNativeView control)
                SetNativeControl(control);
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override AButton CreateNativeControl() => new AButton(Context);
    }

    public class LabelRenderer : ViewRenderer<Label, ATextView>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use LabelRenderer(Context) instead.")]
        public LabelRenderer()
        {
        }

        protected override ATextView CreateNativeControl() => new ATextView(Context);
    }

    public class EntryRenderer : ViewRenderer<Entry, AEditText>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use EntryRenderer(Context) instead.")]
        public EntryRenderer()
        {
        }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, AEditText>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use DatePickerRenderer(Context) instead.")]
        public DatePickerRenderer()
        {
        }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class PickerRenderer : ViewRenderer<Picker, AEditText>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use PickerRenderer(Context) instead.")]
        public PickerRenderer()
        {
        }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class ProgressBarRenderer : ViewRenderer<ProgressBar, AProgressBar>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use ProgressBarRenderer(Context) instead.")]
        public ProgressBarRenderer()
        {
        }

        protected override AProgressBar CreateNativeControl() => new AProgressBar(Context);
    }

    public class FormsWebChromeClient : global::Android.Webkit.WebChromeClient
    {
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use WebViewRenderer(Context) instead.")]
        public WebViewRenderer()
        {
        }

        public WebViewRenderer(Context context) : base(context)
        {
        }

        protected override AWebView CreateNativeControl() => new AWebView(Context);

        protected virtual FormsWebChromeClient GetFormsWebChromeClient() => new FormsWebChromeClient();
    }

    public class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView>
    {
    }

    // A native view placed in a Forms layout.
    public class NativeViewWrapper : View
    {
        public NativeViewWrapper(AView nativeView) => NativeView = nativeView;

        public AView NativeView { get; }
    }

    public static class LayoutExtensions
    {
        public static View ToView(this AView view) => new NativeViewWrapper(view);
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self) =>
            new AColor((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
    }
}

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    public class ButtonRenderer : ViewRenderer<Button, AndroidX.AppCompat.Widget.AppCompatButton>
    {
        public ButtonRenderer(Context context) : base(context)
        {
        }

        protected override AndroidX.AppCompat.Widget.AppCompatButton CreateNativeControl() => new AndroidX.AppCompat.Widget.AppCompatButton(Context);
    }

    public class FrameRenderer : VisualElementRenderer<Frame>
    {
        public FrameRenderer(Context context) : base(context)
        {
        }
    }

    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>
    {
        public TabbedPageRenderer(Context context) : base(context)
        {
        }
    }
}
