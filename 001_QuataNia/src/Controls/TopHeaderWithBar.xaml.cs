/*
 * Defines a header view that a page configures entirely through bindable properties: a main title
 * and subtitle, an image, an optional back button, a two-button bar with its own labels and font
 * styles, and an optional right-side image button. Each CLR property is a thin wrapper over
 * GetValue and SetValue on its static BindableProperty, so values set in code, from XAML, by
 * styles or by bindings all land in the same per-instance store. Actions come in as ReactiveUI
 * commands held in properties, and their behaviour is left to whoever binds them.
 */
using ReactiveUI;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuataNia.Controls
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class TopHeaderWithBar : ContentView
    {
        #region -- Public properties --

        /// <summary>
        /// The default binding mode is TwoWay, so a value changed on the control is pushed back to
        /// the bound source as well as received from it. An instance that is not bound starts with
        /// an empty string rather than null.
        /// </summary>
        public static readonly BindableProperty MainTitleProperty = BindableProperty.Create( propertyName: nameof( MainTitle ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay );

        /// <summary>
        /// The getter casts the stored object straight to string. The cast relies on the declared
        /// returnType, which the binding system checks values against before storing them.
        /// </summary>
        public string MainTitle
        {
            get => (string)GetValue( MainTitleProperty );
            set => SetValue( MainTitleProperty, value );
        }

        /// <summary>
        /// Starts false on every new instance, so a caller must set or bind true to turn the back
        /// button on.
        /// </summary>
        public static readonly BindableProperty HasBackButtonProperty = BindableProperty.Create( propertyName: nameof( HasBackButton ),
            returnType: typeof( bool ),
            declaringType: typeof( HeaderImage ),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay );

        public bool HasBackButton
        {
            get => (bool)GetValue( HasBackButtonProperty );
            set => SetValue( HasBackButtonProperty, value );
        }

        /// <summary>
        /// Holds a parameterless ReactiveCommand, with Unit in and Unit out. The default is null,
        /// so anything reading this value must handle the case where no command has been supplied.
        /// </summary>
        public static readonly BindableProperty BackButtonCommandProperty = BindableProperty.Create( propertyName: nameof( BackButtonCommand ),
            returnType: typeof( ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ),
            declaringType: typeof( HeaderImage ),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay );

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> BackButtonCommand
        {
            get => (ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>)GetValue( BackButtonCommandProperty );
            set => SetValue( BackButtonCommandProperty, value );
        }

        /// <summary>
        /// Defaults to false, like the other flags in this view, and is TwoWay, so a change made on
        /// the control also reaches a bound source.
        /// </summary>
        public static readonly BindableProperty ButtonsGridVisibleProperty = BindableProperty.Create( propertyName: nameof( ButtonsGridVisible ),
            returnType: typeof( bool ),
            declaringType: typeof( HeaderImage ),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay );

        public bool ButtonsGridVisible
        {
            get => (bool)GetValue( ButtonsGridVisibleProperty );
            set => SetValue( ButtonsGridVisibleProperty, value );
        }

        /// <summary>
        /// The two button labels and SubTitle default to OneWay, unlike most properties here.
        /// Values flow from the source into the control only, and setting them on the control does
        /// not write back to a bound source.
        /// </summary>
        public static readonly BindableProperty FirstButtonLabelProperty = BindableProperty.Create( propertyName: nameof( FirstButtonLabel ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay );

        public string FirstButtonLabel
        {
            get => (string)GetValue( FirstButtonLabelProperty );
            set => SetValue( FirstButtonLabelProperty, value );
        }

        public static readonly BindableProperty SecondButtonLabelProperty = BindableProperty.Create( propertyName: nameof( SecondButtonLabel ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay );

        public string SecondButtonLabel
        {
            get => (string)GetValue( SecondButtonLabelProperty );
            set => SetValue( SecondButtonLabelProperty, value );
        }

        public static readonly BindableProperty SubTitleProperty = BindableProperty.Create( propertyName: nameof( SubTitle ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay );

        public string SubTitle
        {
            get => (string)GetValue( SubTitleProperty );
            set => SetValue( SubTitleProperty, value );
        }

        /// <summary>
        /// The image is kept as a plain string, not as an ImageSource object, and defaults to
        /// empty. Any conversion into an image happens wherever the value is consumed.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create( propertyName: nameof( ImageSource ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay );

        public string ImageSource
        {
            get => (string)GetValue( ImageSourceProperty );
            set => SetValue( ImageSourceProperty, value );
        }

        /// <summary>
        /// InitializeComponent loads the compiled markup and must run before any named child
        /// element of the view is used.
        /// </summary>
        public TopHeaderWithBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to None, which means regular text. FontAttributes is a flags enum, so Bold and
        /// Italic can be combined, for example Bold | Italic.
        /// </summary>
        public static readonly BindableProperty FirstButtonFontAttributesProperty = BindableProperty.Create( propertyName: nameof( FirstButtonFontAttributes ),
            returnType: typeof( FontAttributes ),
            declaringType: typeof( HeaderImage ),
            defaultValue: FontAttributes.None,
            defaultBindingMode: BindingMode.TwoWay );

        public FontAttributes FirstButtonFontAttributes
        {
            get => (FontAttributes)GetValue( FirstButtonFontAttributesProperty );
            set => SetValue( FirstButtonFontAttributesProperty, value );
        }

        public static readonly BindableProperty SecondButtonFontAttributesProperty = BindableProperty.Create( propertyName: nameof( SecondButtonFontAttributes ),
            returnType: typeof( FontAttributes ),
            declaringType: typeof( HeaderImage ),
            defaultValue: FontAttributes.None,
            defaultBindingMode: BindingMode.TwoWay );

        public FontAttributes SecondButtonFontAttributes
        {
            get => (FontAttributes)GetValue( SecondButtonFontAttributesProperty );
            set => SetValue( SecondButtonFontAttributesProperty, value );
        }

        /// <summary>
        /// Unlike the other commands here, this one takes a string parameter. Whatever executes it
        /// must pass a string, and the command receives that value as its input.
        /// </summary>
        public static readonly BindableProperty ChangeTypeCommandProperty = BindableProperty.Create( propertyName: nameof( ChangeTypeCommand ),
            returnType: typeof( ReactiveCommand<System.String, System.Reactive.Unit> ),
            declaringType: typeof( HeaderImage ),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay );

        public ReactiveCommand<System.String, System.Reactive.Unit> ChangeTypeCommand
        {
            get => (ReactiveCommand<System.String, System.Reactive.Unit>)GetValue( ChangeTypeCommandProperty );
            set => SetValue( ChangeTypeCommandProperty, value );
        }

        /// <summary>
        /// Defaults to null rather than an empty string, unlike the other string properties in this
        /// view.
        /// </summary>
        public static readonly BindableProperty RightImageButtonSourseProperty = BindableProperty.Create( propertyName: nameof( RightImageButtonSourse ),
            returnType: typeof( string ),
            declaringType: typeof( HeaderImage ),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay );

        public string RightImageButtonSourse
        {
            // The ?.ToString() call yields null when nothing has been set, which matches the null
            // default, and returns a stored string as it is.
            get => GetValue( RightImageButtonSourseProperty )?.ToString();
            set => SetValue( RightImageButtonSourseProperty, value );
        }

        /// <summary>
        /// Defaults to false and is independent of RightImageButtonSourse, so setting an image
        /// source alone does not change this flag.
        /// </summary>
        public static readonly BindableProperty IsRightImageButtonVisibleProperty = BindableProperty.Create( propertyName: nameof( IsRightImageButtonVisible ),
            returnType: typeof( bool ),
            declaringType: typeof( HeaderImage ),
            defaultValue: false,
            defaultBindingMode: BindingMode.TwoWay );

        public bool IsRightImageButtonVisible
        {
            get => (bool)GetValue( IsRightImageButtonVisibleProperty );
            set => SetValue( IsRightImageButtonVisibleProperty, value );
        }

        /// <summary>
        /// A parameterless command for the right image button, null by default. It is kept separate
        /// from BackButtonCommand, so each button can be bound to its own action.
        /// </summary>
        public static readonly BindableProperty TapImageButtonCommandProperty = BindableProperty.Create( propertyName: nameof( TapImageButtonCommand ),
            returnType: typeof( ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ),
            declaringType: typeof( HeaderImage ),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay );

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> TapImageButtonCommand
        {
            get => (ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit>)GetValue( TapImageButtonCommandProperty );
            set => SetValue( TapImageButtonCommandProperty, value );
        }

        /// <summary>
        /// Thickness arguments are left, top, right and bottom. The default therefore sets only a
        /// top margin of -60, which shifts the title 60 units upward with no horizontal offset, for
        /// example when the title has to overlap content placed above it.
        /// </summary>
        public static readonly BindableProperty TitleMarginProperty = BindableProperty.Create( propertyName: nameof( TitleMargin ),
            returnType: typeof( Thickness ),
            declaringType: typeof( HeaderImage ),
            defaultValue: new Thickness( 0.00, -60.00, 0.00, 0.00 ),
            defaultBindingMode: BindingMode.TwoWay );

        public Thickness TitleMargin
        {
            get => (Thickness)GetValue( TitleMarginProperty );
            set => SetValue( TitleMarginProperty, value );
        }

        #endregion
    }
}
