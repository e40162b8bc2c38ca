/*
 * Defines five attached properties that carry corner and shadow settings, plus an effect that the
 * platform side resolves by name. Every property shares one change callback, which adds a
 * RoundCornersEffect to the element if it has none, so a page only sets the values and the effect
 * follows. The static getters read those values back from the element.
 */
using System.Linq;
using Xamarin.Forms;

namespace QuataNia.Effects
{
    /// <summary>
    /// Rounds an element's corners and gives it a shadow. Setting any of the attached properties
    /// adds the effect to the element once; the platform effect reads the values from it.
    /// </summary>
    public class RoundCornersEffect : RoutingEffect
    {
        /// <summary>
        /// The name passed to the base class has to match the name the platform effect is exported
        /// under, or the effect does not resolve.
        /// </summary>
        public RoundCornersEffect() : base("QuataNia.RoundCornersEffect")
        {
        }

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.CreateAttached("CornerRadius", typeof(int), typeof(RoundCornersEffect), 0, propertyChanged: OnChanged);

        public static readonly BindableProperty ShadowRadiusProperty =
            BindableProperty.CreateAttached("ShadowRadius", typeof(double), typeof(RoundCornersEffect), 0d, propertyChanged: OnChanged);

        public static readonly BindableProperty ShadowOpacityProperty =
            BindableProperty.CreateAttached("ShadowOpacity", typeof(float), typeof(RoundCornersEffect), 0f, propertyChanged: OnChanged);

        public static readonly BindableProperty ShadowOffsetXProperty =
            BindableProperty.CreateAttached("ShadowOffsetX", typeof(double), typeof(RoundCornersEffect), 0d, propertyChanged: OnChanged);

        public static readonly BindableProperty ShadowOffsetYProperty =
            BindableProperty.CreateAttached("ShadowOffsetY", typeof(double), typeof(RoundCornersEffect), 0d, propertyChanged: OnChanged);

        public static int GetCornerRadius(BindableObject view) => (int)view.GetValue(CornerRadiusProperty);

        public static double GetShadowRadius(BindableObject view) => (double)view.GetValue(ShadowRadiusProperty);

        public static float GetShadowOpacity(BindableObject view) => (float)view.GetValue(ShadowOpacityProperty);

        public static double GetShadowOffsetX(BindableObject view) => (double)view.GetValue(ShadowOffsetXProperty);

        public static double GetShadowOffsetY(BindableObject view) => (double)view.GetValue(ShadowOffsetYProperty);

        private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This check stops a second copy from being added when several properties are set on
            // the same element; a bindable that is not an Element is ignored.
            if (bindable is Element element && !element.Effects.Any(e => e is RoundCornersEffect))
                element.Effects.Add(new RoundCornersEffect());
        }
    }
}
