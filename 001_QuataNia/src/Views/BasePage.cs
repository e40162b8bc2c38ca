/*
 * Base for content pages that colour the system navigation bar and status bar through platform
 * services taken from DependencyService. The colours are kept in reactive properties. They are
 * applied on iOS at construction and on each activation, and on Android on each OnAppearing.
 * InitStyles applies them only when no modal is shown or this page is the topmost modal, so a page
 * lying under a modal does not override its colours. BaseTabPage adds XAML-settable properties
 * used by tab pages.
 */
using QuataNia.Services.Interfaces;
using QuataNia.ViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using ReactiveUI.Validation.Helpers;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using QuataNia.Services.Impl;
using ReactiveUI.Validation.Extensions;
using System.Linq;
using System.Reactive.Disposables;

namespace QuataNia.Views
{
    public abstract class BasePage<T> : ReactiveContentPage<T> where T : BaseViewModel
    {
        /// <summary>
        /// This is looked up on every access and may be null if no platform implementation is
        /// registered, hence the null-conditional calls below.
        /// </summary>
        protected IWindowService WindowService => DependencyService.Get<IWindowService>();

        protected IStatusBarStyleManager StatusBarStyleManager => DependencyService.Get<IStatusBarStyleManager>();

        [Reactive] protected Color NavBarColor { get; set; }

        [Reactive] protected Color StatusBarColor { get; set; }

        public string NavigationTitle
        {
            get => ( string )GetValue( NavigationTitleProperty );
            set => SetValue( NavigationTitleProperty, value );
        }

        public static readonly BindableProperty NavigationTitleProperty =
            BindableProperty.Create( nameof( NavigationTitle ), typeof( string ), typeof( BasePage<T> ),
                string.Empty, BindingMode.OneWay );


        /// <summary>
        /// This chains to the two-colour constructor, which registers the activation hooks and
        /// already calls InitStyles on iOS. It then sets the same colours again and calls
        /// InitStyles a second time on iOS.
        /// </summary>
        protected BasePage() : this( Color.FromHex( "#313435" ), Color.FromHex( "#313435" ) )
        {
            NavBarColor = Color.FromHex( "#313435" );
            StatusBarColor = NavBarColor;
            if ( Device.RuntimePlatform == Device.iOS ) InitStyles();
        }


        protected BasePage( Color navBarColor, Color statusBarColor )
        {
            NavBarColor = navBarColor;
            StatusBarColor = statusBarColor;
            // HandleActivation runs on each activation, and the disposable makes
            // HandleDeactivation run when the page deactivates.
            this.WhenActivated( disposables =>
            {
                HandleActivation();
                Disposable
                    .Create( () =>
                    {
                        HandleDeactivation();
                    } )
                    .DisposeWith( disposables );
            } );
            if ( Device.RuntimePlatform == Device.iOS ) InitStyles();
        }


        public void SetNavBarColor( Color navBarColor, bool isLight = false )
        {
            this.WindowService?.SetWindowNavigationBarColor( navBarColor, isLight );
        }

        public void SetStatusBarColor( Color color )
        {
            // The page background is set to the status bar colour.
            BackgroundColor = color;
            // White, Transparent and #FAFAFA get the light theme, passing true only for #FAFAFA.
            // Any other colour is passed to SetDarkTheme.
            if ( color == Color.White || color == Color.Transparent || color == Color.FromHex( "#FAFAFA" ) )
            {
                if ( color == Color.FromHex( "#FAFAFA" ) )
                    StatusBarStyleManager?.SetLightTheme( true );
                else
                    StatusBarStyleManager?.SetLightTheme( false );
            }
            else
            {
                StatusBarStyleManager?.SetDarkTheme( color );
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if ( Device.RuntimePlatform == Device.Android ) InitStyles();
        }

        private void ApplyStyles()
        {
            // isLight is true only for White or Transparent, so the default #313435 gives false.
            var isLight = this.NavBarColor == Color.White || this.NavBarColor == Color.Transparent;
            SetNavBarColor( NavBarColor, isLight );
            SetStatusBarColor( StatusBarColor );
        }

        private void InitStyles()
        {
            if ( Navigation.ModalStack.Any() )
            {
                // The last entry of ModalStack is the topmost modal, and only that page applies
                // its styles.
                var isModal = this.Navigation.ModalStack.Last() == this as Page;

                if ( isModal )
                    ApplyStyles();
            }
            else
            {
                ApplyStyles();
            }
        }

        /// <summary>
        /// An override that skips calling base no longer reapplies the colours on activation.
        /// </summary>
        protected virtual void HandleActivation()
        {
            InitStyles();
        }

        protected virtual void HandleDeactivation()
        {
        }
    }

    public abstract class BaseTabPage<T> : BasePage<T> where T : BaseViewModel
    {
        protected BaseTabPage( Color navBarColor, Color statusBarColor ) : base( navBarColor, statusBarColor )
        {
        }

        protected BaseTabPage()
        {
        }

        /// <summary>
        /// The template of the page's elements, set in XAML.
        /// </summary>
        public DataTemplate ElementTemplate
        {
            get => ( DataTemplate )GetValue( ElementTemplateProperty );
            set => SetValue( ElementTemplateProperty, value );
        }

        /// <summary>
        /// The property is registered with the open generic type BaseTabPage&lt;&gt; as owner, for
        /// all closed types.
        /// </summary>
        public static readonly BindableProperty ElementTemplateProperty =
            BindableProperty.Create( nameof( ElementTemplate ), typeof( DataTemplate ), typeof( BaseTabPage<> ), null,
                BindingMode.OneWay );

        /// <summary>
        /// This defaults to true when not set.
        /// </summary>
        public bool IsNeedToHideBar
        {
            get => ( bool )GetValue( IsNeedToHideBarProperty );
            set => SetValue( IsNeedToHideBarProperty, value );
        }


        public string ClipOnboardingCategory
        {
            get => ( string )GetValue( ClipOnboardingCategoryProperty );
            set => SetValue( ClipOnboardingCategoryProperty, value );
        }

        /// <summary>
        /// The colour is held as a hex string, with a default that matches the unselected tab
        /// colour in AppTabbedPage.
        /// </summary>
        public string TintColor
        {
            get => ( string )GetValue( TintColorProperty );
            set => SetValue( TintColorProperty, value );
        }

        public static readonly BindableProperty IsNeedToHideBarProperty =
            BindableProperty.Create( nameof( IsNeedToHideBar ), typeof( bool ), typeof( BaseTabPage<> ), true,
                BindingMode.OneWay );

        public static readonly BindableProperty ClipOnboardingCategoryProperty =
            BindableProperty.Create( nameof( ClipOnboardingCategory ), typeof( string ), typeof( BaseTabPage<> ), null,
                BindingMode.OneWay );

        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create( nameof( TintColor ), typeof( string ), typeof( BaseTabPage<> ), "#66FFFFFF",
                BindingMode.OneWay );
    }
}
