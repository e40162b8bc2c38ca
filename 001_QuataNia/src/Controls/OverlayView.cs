/*
 * Declares a Xamarin.Forms view that carries overlay settings as bindable properties: visibility,
 * opacity, background colour, shape, and start and end X and Y positions. Each property pairs a
 * static BindableProperty with a CLR wrapper whose getter and setter go through GetValue and
 * SetValue. This lets the values be set from XAML, styles or data binding and raise change
 * notifications. The class only holds these values and contains no layout or drawing logic of its
 * own.
 */
using System;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class OverlayView : View
    {
        /// <summary>
        /// Defaults to true, so the overlay setting stays on until something sets it to false.
        /// </summary>
        public static readonly BindableProperty ShowOverlayProperty =
            BindableProperty.Create(propertyName: nameof(ShowOverlay), returnType: typeof(Boolean), typeof(OverlayView), true);
        public bool ShowOverlay
        {
            set { SetValue(ShowOverlayProperty, value); }
            get { return (bool)GetValue(ShowOverlayProperty); }
        }

        /// <summary>
        /// Declared as float with a default of 1f, and the getter's cast assumes a float is what is
        /// stored.
        /// </summary>
        public static readonly BindableProperty OverlayOpacityProperty =
            BindableProperty.Create(propertyName: nameof(OverlayOpacity), returnType: typeof(float), typeof(OverlayView), 1f);
        public float OverlayOpacity
        {
            set { SetValue(OverlayOpacityProperty, value); }
            get { return (float)GetValue(OverlayOpacityProperty); }
        }

        /// <summary>
        /// Falls back to Color.Gray when no colour is assigned.
        /// </summary>
        public static readonly BindableProperty OverlayBackgroundColorProperty =
            BindableProperty.Create(propertyName: nameof(OverlayBackgroundColor), returnType: typeof(Color), typeof(OverlayView), Color.Gray);
        public Color OverlayBackgroundColor
        {
            set { SetValue(OverlayBackgroundColorProperty, value); }
            get { return (Color)GetValue(OverlayBackgroundColorProperty); }
        }

        /// <summary>
        /// Defaults to OverlayShape.CircleCoach when no shape is set.
        /// </summary>
        public static readonly BindableProperty ShapeProperty =
            BindableProperty.Create(propertyName: nameof(Shape), returnType: typeof(OverlayShape), typeof(OverlayView), OverlayShape.CircleCoach);
        public OverlayShape Shape
        {
            set { SetValue(ShapeProperty, value); }
            get { return (OverlayShape)GetValue(ShapeProperty); }
        }

        /// <summary>
        /// The Y bounds default to 0, while the X bounds below default to -1, so code reading these
        /// values must not assume both axes share the same unset value.
        /// </summary>
        public static readonly BindableProperty StartYPositionProperty =
            BindableProperty.Create(propertyName: nameof(StartYPosition), returnType: typeof(double), typeof(OverlayView), 0d);
        public double StartYPosition
        {
            set { SetValue(StartYPositionProperty, value); }
            get { return (double)GetValue(StartYPositionProperty); }
        }

        public static readonly BindableProperty EndYPositionProperty =
            BindableProperty.Create(propertyName: nameof(EndYPosition), returnType: typeof(double), typeof(OverlayView), 0d);
        public double EndYPosition
        {
            set { SetValue(EndYPositionProperty, value); }
            get { return (double)GetValue(EndYPositionProperty); }
        }

        public static readonly BindableProperty StartXPositionProperty =
           BindableProperty.Create(propertyName: nameof(StartXPosition), returnType: typeof(double), typeof(OverlayView), -1d);
        public double StartXPosition
        {
            set { SetValue(StartXPositionProperty, value); }
            get { return (double)GetValue(StartXPositionProperty); }
        }

        public static readonly BindableProperty EndXPositionProperty =
            BindableProperty.Create(propertyName: nameof(EndXPosition), returnType: typeof(double), typeof(OverlayView), -1d);
        public double EndXPosition
        {
            set { SetValue(EndXPositionProperty, value); }
            get { return (double)GetValue(EndXPositionProperty); }
        }
    }
}
