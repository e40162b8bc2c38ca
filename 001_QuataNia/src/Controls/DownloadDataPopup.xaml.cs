/*
 * Declares the bindable state of a download popup whose visual tree comes from the XAML that
 * InitializeComponent loads; the code here adds no behaviour. Text, icon, progress values,
 * visibility flags, button colour and the two commands are all one-way, so a view model drives
 * every part and nothing flows back. By default only the button is shown and enabled, and every
 * other optional part starts hidden until its flag is set.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    /// <summary>
    /// The body of the download-your-data popup: what will be downloaded and its size, the
    /// progress while it runs, a warning when storage is short, the button and the cancel label.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DownloadDataPopup : ContentView
    {
        public static readonly BindableProperty TitlePopupProperty =
            BindableProperty.Create(nameof(TitlePopup), typeof(string), typeof(DownloadDataPopup), string.Empty, BindingMode.OneWay);

        public string TitlePopup
        {
            get => (string)GetValue(TitlePopupProperty);
            set => SetValue(TitlePopupProperty, value);
        }

        public static readonly BindableProperty DescriptionPopupProperty =
            BindableProperty.Create(nameof(DescriptionPopup), typeof(string), typeof(DownloadDataPopup), string.Empty, BindingMode.OneWay);

        public string DescriptionPopup
        {
            get => (string)GetValue(DescriptionPopupProperty);
            set => SetValue(DescriptionPopupProperty, value);
        }

        /// <summary>
        /// Unlike the text properties, this defaults to null, so no icon source is set until one is
        /// bound.
        /// </summary>
        public static readonly BindableProperty IconSourcePopupProperty =
            BindableProperty.Create(nameof(IconSourcePopup), typeof(string), typeof(DownloadDataPopup), null, BindingMode.OneWay);

        public string IconSourcePopup
        {
            get => (string)GetValue(IconSourcePopupProperty);
            set => SetValue(IconSourcePopupProperty, value);
        }

        /// <summary>
        /// The size text and its visibility flag are separate, so setting the text alone does not
        /// show it.
        /// </summary>
        public static readonly BindableProperty DownloadSizeTextProperty =
            BindableProperty.Create(nameof(DownloadSizeText), typeof(string), typeof(DownloadDataPopup), string.Empty, BindingMode.OneWay);

        public string DownloadSizeText
        {
            get => (string)GetValue(DownloadSizeTextProperty);
            set => SetValue(DownloadSizeTextProperty, value);
        }

        public static readonly BindableProperty IsDownloadSizeTextVisibleProperty =
            BindableProperty.Create(nameof(IsDownloadSizeTextVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsDownloadSizeTextVisible
        {
            get => (bool)GetValue(IsDownloadSizeTextVisibleProperty);
            set => SetValue(IsDownloadSizeTextVisibleProperty, value);
        }

        /// <summary>
        /// False by default; nothing here ties it to the size or the progress, so the view model
        /// decides when to raise it.
        /// </summary>
        public static readonly BindableProperty IsInsufficientStorageSpaceVisibleProperty =
            BindableProperty.Create(nameof(IsInsufficientStorageSpaceVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsInsufficientStorageSpaceVisible
        {
            get => (bool)GetValue(IsInsufficientStorageSpaceVisibleProperty);
            set => SetValue(IsInsufficientStorageSpaceVisibleProperty, value);
        }

        /// <summary>
        /// Independent of the progress flags; showing the completion icon does not hide the
        /// progress bar or its label.
        /// </summary>
        public static readonly BindableProperty IsCompleteIconVisibleProperty =
            BindableProperty.Create(nameof(IsCompleteIconVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsCompleteIconVisible
        {
            get => (bool)GetValue(IsCompleteIconVisibleProperty);
            set => SetValue(IsCompleteIconVisibleProperty, value);
        }

        /// <summary>
        /// Hidden by default, so the progress stays out of view until the view model sets this.
        /// </summary>
        public static readonly BindableProperty IsDownloadProgressVisibleProperty =
            BindableProperty.Create(nameof(IsDownloadProgressVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsDownloadProgressVisible
        {
            get => (bool)GetValue(IsDownloadProgressVisibleProperty);
            set => SetValue(IsDownloadProgressVisibleProperty, value);
        }

        /// <summary>
        /// Stored as given, with no clamping or coercion; the scale it is read on is up to whatever
        /// binds it.
        /// </summary>
        public static readonly BindableProperty DownloadProgressProperty =
            BindableProperty.Create(nameof(DownloadProgress), typeof(double), typeof(DownloadDataPopup), 0d, BindingMode.OneWay);

        public double DownloadProgress
        {
            get => (double)GetValue(DownloadProgressProperty);
            set => SetValue(DownloadProgressProperty, value);
        }

        /// <summary>
        /// Kept apart from DownloadProgress, so the number and this text can disagree unless both
        /// are updated together.
        /// </summary>
        public static readonly BindableProperty DownloadProgressLabelProperty =
            BindableProperty.Create(nameof(DownloadProgressLabel), typeof(string), typeof(DownloadDataPopup), string.Empty, BindingMode.OneWay);

        public string DownloadProgressLabel
        {
            get => (string)GetValue(DownloadProgressLabelProperty);
            set => SetValue(DownloadProgressLabelProperty, value);
        }

        /// <summary>
        /// Has its own flag, independent of IsDownloadProgressVisible, so the label and the bar can
        /// be shown apart.
        /// </summary>
        public static readonly BindableProperty IsDownloadProgressLabelVisibleProperty =
            BindableProperty.Create(nameof(IsDownloadProgressLabelVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsDownloadProgressLabelVisible
        {
            get => (bool)GetValue(IsDownloadProgressLabelVisibleProperty);
            set => SetValue(IsDownloadProgressLabelVisibleProperty, value);
        }

        public static readonly BindableProperty ConfirmButtonTextProperty =
            BindableProperty.Create(nameof(ConfirmButtonText), typeof(string), typeof(DownloadDataPopup), string.Empty, BindingMode.OneWay);

        public string ConfirmButtonText
        {
            get => (string)GetValue(ConfirmButtonTextProperty);
            set => SetValue(ConfirmButtonTextProperty, value);
        }

        /// <summary>
        /// Null until bound; this class adds no fallback when it is null, unlike the handlers in
        /// InfoPopup.
        /// </summary>
        public static readonly BindableProperty ButtonCommandProperty =
            BindableProperty.Create(nameof(ButtonCommand), typeof(ICommand), typeof(DownloadDataPopup), null, BindingMode.OneWay);

        public ICommand ButtonCommand
        {
            get => (ICommand)GetValue(ButtonCommandProperty);
            set => SetValue(ButtonCommandProperty, value);
        }

        /// <summary>
        /// Default fill for the action button; enablement is a separate flag, so changing
        /// IsButtonEnabled does not recolour the button by itself.
        /// </summary>
        public static readonly BindableProperty ButtonBackgroundColorProperty =
            BindableProperty.Create(nameof(ButtonBackgroundColor), typeof(Color), typeof(DownloadDataPopup), Color.FromHex("#049CAF"), BindingMode.OneWay);

        public Color ButtonBackgroundColor
        {
            get => (Color)GetValue(ButtonBackgroundColorProperty);
            set => SetValue(ButtonBackgroundColorProperty, value);
        }

        /// <summary>
        /// One of only two flags that default to true, with IsButtonEnabled, so the button shows
        /// from the start.
        /// </summary>
        public static readonly BindableProperty IsButtonVisibleProperty =
            BindableProperty.Create(nameof(IsButtonVisible), typeof(bool), typeof(DownloadDataPopup), true, BindingMode.OneWay);

        public bool IsButtonVisible
        {
            get => (bool)GetValue(IsButtonVisibleProperty);
            set => SetValue(IsButtonVisibleProperty, value);
        }

        /// <summary>
        /// Kept separate from visibility, so the button can be shown yet disabled.
        /// </summary>
        public static readonly BindableProperty IsButtonEnabledProperty =
            BindableProperty.Create(nameof(IsButtonEnabled), typeof(bool), typeof(DownloadDataPopup), true, BindingMode.OneWay);

        public bool IsButtonEnabled
        {
            get => (bool)GetValue(IsButtonEnabledProperty);
            set => SetValue(IsButtonEnabledProperty, value);
        }

        /// <summary>
        /// Hidden by default, so the cancel label appears only once the view model asks for it.
        /// </summary>
        public static readonly BindableProperty IsCancelLabelVisibleProperty =
            BindableProperty.Create(nameof(IsCancelLabelVisible), typeof(bool), typeof(DownloadDataPopup), false, BindingMode.OneWay);

        public bool IsCancelLabelVisible
        {
            get => (bool)GetValue(IsCancelLabelVisibleProperty);
            set => SetValue(IsCancelLabelVisibleProperty, value);
        }

        /// <summary>
        /// Paired with IsCancelLabelVisible; setting the command does not make the label visible.
        /// </summary>
        public static readonly BindableProperty CancelCommandProperty =
            BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(DownloadDataPopup), null, BindingMode.OneWay);

        public ICommand CancelCommand
        {
            get => (ICommand)GetValue(CancelCommandProperty);
            set => SetValue(CancelCommandProperty, value);
        }

        /// <summary>
        /// Builds the controls declared in XAML. The bindable properties already hold their
        /// defaults before this runs, since those defaults live in the static property definitions.
        /// </summary>
        public DownloadDataPopup()
        {
            InitializeComponent();
        }
    }
}
