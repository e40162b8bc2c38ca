// Stand-in for the renderer side of Xamarin.Forms.Platform.Android: the renderer base classes and the members
// renderers override, and Platform, which makes an element's renderer. SetElement runs the pipeline a renderer
// expects (OnElementChanged, then OnElementPropertyChanged for each change of its element); each renderer creates
// its native control, makes the renderers of its element's children (and of children added later, letting go of
// those removed) and attaches the element's effects. Dispose lets go of the renderer and its children's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Webkit;
using Xamarin.Forms.Internals;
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

    public interface IVisualElementRenderer : IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public static class Platform
    {
        public static readonly BindableProperty RendererProperty =
            BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);

        public static IVisualElementRenderer GetRenderer(VisualElement bindable) => (IVisualElementRenderer)bindable.GetValue(RendererProperty);

        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value) => bindable.SetValue(RendererProperty, value);

        // The renderer registered for the element's type or its nearest base type, made with the context where it
        // takes one; an element with none gets a plain renderer that holds its children's.
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            var type = Registrar.Registered.GetHandlerTypeForObject(element) ?? typeof(DefaultRenderer);
            var renderer = (IVisualElementRenderer)(type.GetConstructor(new[] { typeof(Context) }) is { } withContext
                ? withContext.Invoke(new object[] { context })
                : Activator.CreateInstance(type));
            renderer.SetElement(element);
            SetRenderer(element, renderer);
            return renderer;
        }
    }

    internal class DefaultRenderer : VisualElementRenderer<VisualElement>
    {
        public DefaultRenderer(Context context) : base(context)
        {
        }
    }

    public abstract class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use VisualElementRenderer(Context) instead.")]
#pragma warning disable CS0618 // as on Android, the renderer made without a context takes the activity's
        protected VisualElementRenderer() : base(Forms.Context)
#pragma warning restore CS0618
        {
        }

        protected VisualElementRenderer(Context context) : base(context)
        {
        }

        public TElement Element { get; private set; }

        VisualElement IVisualElementRenderer.Element => Element;

        public AView View => this;

        public AViewGroup ViewGroup => this;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element == null)
                return;
            element.PropertyChanged += OnElementPropertyChanged;
            if (old != null)
                return;
            foreach (var child in ((IElementController)element).LogicalChildren)
                OnChildAdded(element, new ElementEventArgs(child));
            element.ChildAdded += OnChildAdded;
            element.ChildRemoved += OnChildRemoved;
            element.EffectControlProvider = this;
        }

        private void OnChildAdded(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement child)
                AddView(Platform.CreateRendererWithContext(child, Context).View);
        }

        private void OnChildRemoved(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement child && Platform.GetRenderer(child) is IVisualElementRenderer renderer)
            {
                RemoveView(renderer.View);
                renderer.Dispose();
            }
        }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect platformEffect)
                OnRegisterEffect(platformEffect);
        }

        protected virtual void OnRegisterEffect(PlatformEffect effect) => effect.SetContainer(this);

        protected override void Dispose(bool disposing)
        {
            var element = Element;
            if (element != null)
            {
                element.ChildAdded -= OnChildAdded;
                element.ChildRemoved -= OnChildRemoved;
                foreach (var child in ((IElementController)element).LogicalChildren)
                    OnChildRemoved(element, new ElementEventArgs(child));
                element.EffectControlProvider = null;
                element.PropertyChanged -= OnElementPropertyChanged;
                if (Platform.GetRenderer(element) == this)
                    Platform.SetRenderer(element, null);
                Element = null;
            }
            base.Dispose(disposing);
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
            // The base makes the control for every view renderer, whereas in Xamarin.Forms each
            // renderer calls CreateNativeControl and SetNativeControl in its own OnElementChanged.
            if (Control == null && e.NewElement != null && CreateNativeControl() is TNativeView control)
                SetNativeControl(control);
        }

        protected void SetNativeControl(TNativeView control)
        {
            Control = control;
            AddView(control);
        }

        protected override void OnRegisterEffect(PlatformEffect effect)
        {
            base.OnRegisterEffect(effect);
            effect.SetControl(Control);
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
        /// <summary>
        /// Only the obsolete constructor exists here, whereas the Xamarin.Forms renderer also takes
        /// a Context; CreateRendererWithContext then falls back to it, so the renderer gets
        /// Forms.Context, and likewise for the Entry, DatePicker, Picker and ProgressBar renderers
        /// below.
        /// </summary>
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

    // The web view gets the platform's clients and loads the element's address, again whenever it changes.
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

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null || e.NewElement == null)
                return;
            // The client is fixed here; Xamarin.Forms takes it from an overridable
            // GetWebViewClient.
            Control.SetWebViewClient(new FormsWebViewClient(this));
            Control.SetWebChromeClient(GetFormsWebChromeClient());
            Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName)
                Load();
        }

        private void Load()
        {
            // Only URL sources load; an HTML source, which Xamarin.Forms loads as data, shows
            // nothing here.
            if (Element.Source is UrlWebViewSource source)
                Control.LoadUrl(source.Url);
        }

        // A link the page follows goes to the element first (Navigating, which may cancel it); each finished load is
        // told to it (Navigated).
        private sealed class FormsWebViewClient : WebViewClient
        {
            private readonly WebViewRenderer _renderer;

            public FormsWebViewClient(WebViewRenderer renderer) => _renderer = renderer;

            public override bool ShouldOverrideUrlLoading(AWebView view, IWebResourceRequest request)
            {
                var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, _renderer.Element?.Source, request.Url.ToString());
                _renderer.Element?.SendNavigating(args);
                return args.Cancel;
            }

            /// <summary>
            /// Every finished load is reported as Success; Xamarin.Forms also reports failed loads
            /// with their failure result.
            /// </summary>
            public override void OnPageFinished(AWebView view, string url) =>
                _renderer.Element?.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, _renderer.Element.Source, url, WebNavigationResult.Success));
        }
    }

    // The list's rows are not its children: the list's renderer makes the renderer of each row's view, and follows
    // the rows as the list's items change.
    public class ListViewRenderer : VisualElementRenderer<ListView>
    {
        private List<View> _rows = new List<View>();

        public ListViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null || e.NewElement == null)
                return;
            var cells = ((ITemplatedItemsView<Cell>)e.NewElement).TemplatedItems;
            cells.CollectionChanged += (sender, args) => ShowRows(cells);
            ShowRows(cells);
        }

        private void ShowRows(IEnumerable<Cell> cells)
        {
            // Only ViewCells with a view get rows, so text, image and other built-in cells show
            // nothing, unlike Xamarin.Forms, and all rows are made at once rather than as they
            // scroll into view. A row present both before and after an item change keeps its
            // renderer, since only the differences are let go or added.
            var rows = cells.OfType<ViewCell>().Select(cell => cell.View).Where(view => view != null).ToList();
            foreach (var row in _rows.Except(rows))
                LetGo(row);
            foreach (var row in rows.Except(_rows))
                AddView(Platform.CreateRendererWithContext(row, Context).View);
            _rows = rows;
        }

        private void LetGo(View row)
        {
            var renderer = Platform.GetRenderer(row);
            RemoveView(renderer.View);
            renderer.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            _rows.ForEach(LetGo);
            _rows.Clear();
            base.Dispose(disposing);
        }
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
    using AndroidX.AppCompat.View.Menu;
    using Google.Android.Material.BottomNavigation;
    using IMenuItem = global::Android.Views.IMenuItem;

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

    // The tabs at the bottom: a layout holding the pages' pager and the bar, whose menu has an item per page (the
    // page's title); the renderer listens to the bar, and a tap on an item makes its page the current one.
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>, BottomNavigationView.IOnNavigationItemSelectedListener
    {
        private BottomNavigationView _bar;

        public TabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null || e.NewElement == null)
                return;
            // Always a bottom bar here; Xamarin.Forms shows Android tabs at the top unless the
            // page sets bottom toolbar placement.
            var layout = new global::Android.Widget.FrameLayout(Context);
            layout.AddView(new global::Android.Widget.FrameLayout(Context));
            layout.AddView(_bar = new BottomNavigationView(Context));
            AddView(layout);
            _bar.SetOnNavigationItemSelectedListener(this);
            e.NewElement.PagesChanged += (sender, args) => UpdateItems();
            UpdateItems();
        }

        private void UpdateItems()
        {
            var menu = (AViewGroup)_bar.GetChildAt(0);
            while (menu.ChildCount > 0)
                menu.RemoveView(menu.GetChildAt(0));
            // Each item gets only its page's title and index; Xamarin.Forms also sets the page's
            // icon.
            for (var i = 0; i < Element.Children.Count; i++)
                menu.AddView(new BottomNavigationItemView(Context) { ItemData = new MenuItemImpl { ItemId = i, Title = Element.Children[i].Title } });
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            Element.CurrentPage = Element.Children[item.ItemId];
            return true;
        }
    }
}
