/*
 * Renders BaseButton on Android with colors chosen by its enabled state and with optional text
 * padding scaled by the screen density. OnElementChanged applies the colors and padding once.
 * Later IsEnabled changes reapply only the colors.
 */
using System.ComponentModel;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Provider;
using Android.Util;
using Android.Widget;
using QuataNia.Controls;
using QuataNia.Droid.Renderers;
using Java.Util;
using Acr.UserDialogs;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Xamarin.Forms.Color;

[assembly: ExportRenderer(typeof(BaseButton), typeof(BaseButtonRenderer))]
namespace QuataNia.Droid.Renderers
{
    public class BaseButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Read once in the constructor from the current activity's application resources;
        /// GetSizeInDp depends on it.
        /// </summary>
        private DisplayMetrics _metrics;

        public BaseButtonRenderer(Context context) : base(context)
        {
            // Requires CrossCurrentActivity to hold an activity when the renderer is created.
            var currentContext = CrossCurrentActivity.Current.Activity;
            var context1 = currentContext.ApplicationContext;
            var resources = context1.Resources;
            _metrics = resources.DisplayMetrics;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                var buttonOptions = Element as BaseButton;

                if (Element.IsEnabled)
                {
                    SetEnabledState(buttonOptions);
                }
                else
                {
                    SetDisabledState(buttonOptions);
                }

                Control.TextAlignment = Android.Views.TextAlignment.Center;

                var innerTextMargin = (Element as BaseButton).TextPadding;

                // A default Thickness means no custom padding, so the existing side padding is
                // kept and the top and bottom are set to zero.
                if (innerTextMargin != new Thickness())
                {
                    Control.SetPadding(
                        GetSizeInDp(innerTextMargin.Left),
                        GetSizeInDp(innerTextMargin.Top),
                        GetSizeInDp(innerTextMargin.Right),
                        GetSizeInDp(innerTextMargin.Bottom));
                }
                else
                {
                    Control.SetPadding(Control.PaddingLeft, 0, Control.PaddingRight, 0);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                var buttonOptions = Element as BaseButton;

                if (Element.IsEnabled)
                {
                    SetEnabledState(buttonOptions);
                }
                else
                {
                    SetDisabledState(buttonOptions);
                }
            }
        }

        private void SetEnabledState(BaseButton button)
        {
            // The enabled look is a ripple in RippleEffectColor over a flat EnabledBackgroundColor
            // content layer, with no mask drawable.
            var buttonPintableShape = new PaintDrawable(button.EnabledBackgroundColor.ToAndroid());
            var ripple = new RippleDrawable(ColorStateList.ValueOf(button.RippleEffectColor.ToAndroid()), buttonPintableShape, null);

            Control.SetBackground(ripple);
            Control.SetTextColor(button.EnabledTextColor.ToAndroid());
            // Removes the button's state list animator, and with it the default pressed-state
            // animation.
            Control.StateListAnimator = null;
        }

        private void SetDisabledState(BaseButton button)
        {
            // The disabled look is a plain color background with no ripple. The state list
            // animator is left as it was.
            Control.SetBackgroundColor(button.DisabledBackgroundColor.ToAndroid());
            Control.SetTextColor(button.DisabledTextColor.ToAndroid());
        }

        /// <summary>
        /// Multiplies by the display density and rounds half up: 10 at density 2.625 gives
        /// (int)(26.25 + 0.5) = 26 pixels. Zero returns early.
        /// </summary>
        private int GetSizeInDp(double pixelsSize)
        {
            if (pixelsSize == 0)
            {
                return 0;
            }

            var scale = _metrics.Density;
            var sizeResult = (int)(pixelsSize * scale + 0.5);

            return sizeResult;
        }
    }
}
