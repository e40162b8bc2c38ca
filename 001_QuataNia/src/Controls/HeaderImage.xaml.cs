/*
 * A header view that exposes its title, title id, subtitle, image source and title margin as
 * bindable properties. The subtitle label's visibility comes from IsSubtitleVisible, a plain
 * property rather than a bindable one. It is recomputed from SubTitle whenever SubTitle changes
 * and whenever the binding context is replaced. The label reads it through a binding whose source
 * is this view, so the view's own binding context does not affect it.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderImage : ContentView
    {
        public static readonly BindableProperty MainTitleProperty = BindableProperty.Create(
         "MainTitle",
         typeof(string),
         typeof(HeaderImage),
         string.Empty,
         BindingMode.TwoWay);

        public static readonly BindableProperty MainTitleIdProperty = BindableProperty.Create(
             "MainTitleId",
             typeof(string),
             typeof(HeaderImage),
             string.Empty,
             BindingMode.TwoWay);

        /// <summary>
        /// SubTitle is the only one-way property here and the only one with a change callback; each
        /// change recomputes IsSubtitleVisible.
        /// </summary>
        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create(
        "SubTitle",
        typeof(string),
        typeof(HeaderImage),
        string.Empty,
        BindingMode.OneWay,
        null,
        propertyChanged: OnSubtitlePropertyChanged);

        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(
        "ImageSource",
        typeof(string),
        typeof(HeaderImage),
        string.Empty,
        BindingMode.TwoWay);

        /// <summary>
        /// Defaults to zero on all four sides.
        /// </summary>
        public static readonly BindableProperty TitleMarginProperty = BindableProperty.Create(
        "TitleMargin",
        typeof(Thickness),
        typeof(HeaderImage),
        new Thickness(0, 0, 0, 0),
        BindingMode.TwoWay);

        /// <summary>
        /// Starts false, so the subtitle label stays hidden until a non-empty SubTitle arrives.
        /// </summary>
        private bool isSubtitleVisible;

        public HeaderImage()
        {
            this.InitializeComponent();
            // Using this view as the binding source means the path resolves against the view
            // itself, not against the page's binding context.
            SubTitleLabel.SetBinding(IsVisibleProperty, new Binding("IsSubtitleVisible", source: this));
        }

        public string MainTitle
        {
            get { return (string)GetValue(MainTitleProperty); }
            set { SetValue(MainTitleProperty, value); }
        }

        public string MainTitleId
        {
            get { return (string)GetValue(MainTitleIdProperty); }
            set { SetValue(MainTitleIdProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public bool IsSubtitleVisible
        {
            get { return isSubtitleVisible; }
            set
            {
                isSubtitleVisible = value;
                // Called with no argument, it raises the change for IsSubtitleVisible through the
                // caller's member name, and it does so even when the value is unchanged.
                OnPropertyChanged();
            }
        }

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public Thickness TitleMargin
        {
            get { return (Thickness)GetValue(TitleMarginProperty); }
            set { SetValue(TitleMarginProperty, value); }
        }

        /// <summary>
        /// The callback is static, so it casts the bindable back to HeaderImage; for example,
        /// setting SubTitle to "" makes IsSubtitleVisible false.
        /// </summary>
        private static void OnSubtitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            (bindable as HeaderImage).IsSubtitleVisible = !string.IsNullOrEmpty((bindable as HeaderImage).SubTitle);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Recomputes visibility from the current SubTitle after a context swap, apart from the
            // SubTitle change callback.
            IsSubtitleVisible = !string.IsNullOrEmpty(SubTitle);
            // Re-applies the label binding as well as raising the change, so it is hidden at once
            // without waiting on the binding.
            SubTitleLabel.SetBinding(IsVisibleProperty, new Binding("IsSubtitleVisible", source: this));
        }
    }
}
