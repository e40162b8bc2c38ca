/*
 * Draws a sideways-leaning gauge for a 0 to 100 Progress value where 50 means upright. Above the
 * gauge sits a title and an SVG figure; below it a sentence states how far and to which side the
 * value leans. Each Progress change picks a new figure through SetImage and raises TextBelow.
 * Because OnPropertyChanged is overridden to invalidate the Skia canvas, that raise also triggers
 * a repaint. Swapping ImageSource fades the figure out and back in, and the paint handler redraws
 * the track, ticks, dot and side labels from the current Progress and colour strings.
 */
using System;
using QuataNia.Common;
using QuataNia.Resx;
using FFImageLoading.Svg.Forms;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class LeaningIndicatorView : ContentView
    {
        #region bindings

        public int Progress
        {
            get { return (int)GetValue(ProgressProperty); }
            set
            {
                SetValue(ProgressProperty, value);
            }
        }
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create("Progress", typeof(int), typeof(LeaningIndicatorView), 0, propertyChanged: OnProgressChanged);
        /// <summary>
        /// The cast assumes the property is only attached to this control. Raising TextBelow both
        /// refreshes the bound bottom label and, through the OnPropertyChanged override, repaints
        /// the canvas.
        /// </summary>
        private static void OnProgressChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as LeaningIndicatorView;
            control.SetImage();
            control.OnPropertyChanged(nameof(TextBelow));
        }

        public string ProgressColor
        {
            get { return (string)GetValue(ProgressColorProperty); }
            set
            {
                SetValue(ProgressColorProperty, value);
            }
        }
        /// <summary>
        /// Colour strings may be hex or a Xamarin.Forms colour name; ParseColorString handles both.
        /// </summary>
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create("ProgressColor", typeof(string), typeof(LeaningIndicatorView), "#049caf", BindingMode.OneWay);

        public string DivisionColor
        {
            get { return (string)GetValue(DivisionColorProperty); }
            set
            {
                SetValue(DivisionColorProperty, value);
            }
        }
        public static readonly BindableProperty DivisionColorProperty = BindableProperty.Create("DivisionColor", typeof(string), typeof(LeaningIndicatorView), "Black", BindingMode.OneWay);

        public string ProgressBarColor
        {
            get { return (string)GetValue(ProgressBarColorProperty); }
            set
            {
                SetValue(ProgressBarColorProperty, value);
            }
        }
        public static readonly BindableProperty ProgressBarColorProperty = BindableProperty.Create("ProgressBarColor", typeof(string), typeof(LeaningIndicatorView), "Black", BindingMode.OneWay);

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create("ImageSource", typeof(string), typeof(LeaningIndicatorView), "iconfrontal0.svg", propertyChanged: OnImageSourceChanged, propertyChanging: OnImageSourceChanging);
        /// <summary>
        /// Runs before the new source is applied; being async void, the 150 ms fade-out is not
        /// awaited by the setter, so it overlaps the fade-in started in OnImageSourceChanged.
        /// </summary>
        private static async void OnImageSourceChanging(BindableObject bindable, object oldvalue, object newvalue)
        {
            await (bindable as LeaningIndicatorView).Image.FadeTo(0, 150, Easing.CubicInOut);
        }
        private static async void OnImageSourceChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = bindable as LeaningIndicatorView;
            // Opacity is forced to 0 so the 500 ms fade-in always starts from fully transparent,
            // whatever point the fade-out had reached.
            control.Image.Opacity = 0;
            await control.Image.FadeTo(1, 500, Easing.CubicInOut);
        }
        #endregion

        #region properties
        /// <summary>
        /// Distance from the upright midpoint, e.g. Progress 38 or 62 both give 12.
        /// </summary>
        public int Difference => System.Math.Abs(Progress - 50);
        public int LastTimeDifference { get; set; } = 3;
        /// <summary>
        /// Progress at or below 50 reads as "right" and above 50 as "left", so exactly 50 reports
        /// "right" with a Difference of 0.
        /// </summary>
        public string MoreToSide => Progress - 50 <= 0 ? AppResources.Right.ToLower() : AppResources.Left.ToLower();
        public string LastTimeMoreToSide { get; set; } = AppResources.Left.ToLower();
        public FormattedString TextBelow => new FormattedString
        {
            Spans =
            {
                new Span
                {
                    // TendingToTheSide receives the percentage text as argument 0 and the side
                    // word as argument 1.
                    Text = string.Format(AppResources.TendingToTheSide, $"{Difference}%", MoreToSide) ?? "",
                    ForegroundColor = Xamarin.Forms.Color.Black,
                    FontSize = 16,
                },
                    new Span
                    {
                        Text = Environment.NewLine
                    }
            },
        };
        #endregion

        SKCanvasView CanvasView;
        SvgCachedImage Image;

        public LeaningIndicatorView()
        {
            CanvasView = new SKCanvasView();
            CanvasView.PaintSurface += OnCanvasViewPaintSurface;

            StackLayout stackLayout = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
            };

            Label label_bottom = new Label()
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
            };

            // Binding to this control rather than to BindingContext lets the label follow
            // TextBelow, which is computed afresh on every read.
            label_bottom.SetBinding(Label.FormattedTextProperty, new Binding("TextBelow", source: this));

            Label label_type = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = AppResources.SittingPosition,
                TextColor = Xamarin.Forms.Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20
            };

            Image = new SvgCachedImage()
            {
                HeightRequest = 100,
                WidthRequest = 100,
                HorizontalOptions = LayoutOptions.Center,
            };

            // The figure follows ImageSource, whose change callbacks run the fade animations.
            Image.SetBinding(FFImageLoading.Svg.Forms.SvgCachedImage.SourceProperty, new Binding("ImageSource", source: this));

            Image.Margin = new Thickness(0, 10);
            Image.GestureRecognizers.Add(new TapGestureRecognizer(obj =>
            {
                return;
            }));

            // Children stack top to bottom as title, figure, gauge canvas, then the explanatory
            // sentence.
            stackLayout.Children.Add(label_type);
            stackLayout.Children.Add(Image);
            stackLayout.Children.Add(CanvasView);
            stackLayout.Children.Add(label_bottom);
            Content = stackLayout;

            ImageSource = "iconfrontal0.svg";
        }

        /// <summary>
        /// Named colours, i.e. strings without '#', go through the Xamarin.Forms colour converter
        /// and Utils.GetHexString before SKColor.Parse, since that parser takes hex text; a null
        /// string throws on Contains.
        /// </summary>
        SKColor ParseColorString(string color)
        {
            if (!color.Contains("#"))
            {
                return SKColor.Parse(Utils.GetHexString((Xamarin.Forms.Color)new Xamarin.Forms.ColorTypeConverter().ConvertFromInvariantString(color)));
            }

            return SKColor.Parse(color);
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKCanvas canvas = e.Surface.Canvas;

            SKCanvasView element = (SKCanvasView)sender;
            float width = (float)element.Width;

            // s is device pixels per layout unit; o = 3 / s, so 2 / o and 38 / o scale with
            // density, e.g. s = 3 gives o = 1, a 2 px tick stroke and 38 px text.
            var s = e.Info.Width / width;
            var o = 3 / s;

            canvas.Clear();

            // Padding, the 10 px bar stroke and the 20 px text offset are raw pixels and do not
            // scale with density.
            float padding = 20;

            SKPaint divisionPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ParseColorString(DivisionColor),
                StrokeWidth = 2 / o,
            };

            SKPaint progressBarPaint = new SKPaint
            {
                Style = SKPaintStyle.Stroke,
                Color = ParseColorString(ProgressBarColor),
                StrokeWidth = 10,
            };

            SKPaint progressPaint = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = ParseColorString(ProgressColor),
                IsAntialias = true,
            };

            SKPaint leftBottomPaint = new SKPaint
            {
                Color = ParseColorString("Black"),
                TextSize = 38 / o,
                FakeBoldText = true,
                TextAlign = SKTextAlign.Left,
                IsAntialias = true,
            };

            SKPaint rightBottomPaint = new SKPaint
            {
                Color = ParseColorString("Black"),
                TextSize = 38 / o,
                FakeBoldText = true,
                TextAlign = SKTextAlign.Right,
                IsAntialias = true,
            };

            var startX = padding;
            var currentX = startX;

            //Horizontal Line
            float endX = e.Info.Width - padding;
            float horY = e.Info.Height / 2f;

            canvas.DrawLine(currentX, horY, endX, horY, progressBarPaint);

            #region divisions

            // Centre of the padded track, which is where Progress 50 is drawn.
            var centerX = currentX + (e.Info.Width - (padding * 2)) / 2;

            var r = progressBarPaint.StrokeWidth / 2;

            currentX = centerX;

            // With the 10 px bar stroke r is 5, so the centre tick spans 20 px above and below the
            // line (dif = 40).
            var startY = horY - r * 4;
            var endY = horY + r * 4;
            canvas.DrawLine(currentX, startY, currentX, endY, progressBarPaint);

            var dif = endY - startY;
            // Minor ticks are shortened by a sixth of dif at each end, about 26.7 px tall for dif
            // 40.
            startY += dif / 6;
            endY -= dif / 6;
            // Minor ticks sit at 10% and 20% of the track width on each side of centre, matching
            // the 10-point steps of Progress.
            currentX -= (e.Info.Width - (padding * 2)) / 10;
            canvas.DrawLine(currentX, startY, currentX, endY, divisionPaint);

            currentX -= (e.Info.Width - (padding * 2)) / 10;
            canvas.DrawLine(currentX, startY, currentX, endY, divisionPaint);

            currentX = centerX;

            currentX += (e.Info.Width - (padding * 2)) / 10;
            canvas.DrawLine(currentX, startY, currentX, endY, divisionPaint);

            currentX += (e.Info.Width - (padding * 2)) / 10;
            canvas.DrawLine(currentX, startY, currentX, endY, divisionPaint);

            #endregion

            // The mapped value places the dot as a percentage of the track, e.g. a 600 px canvas
            // has a 560 px track, so Progress 30 maps to 70 and lands at 20 + 5.6 * 70 = 412 px.
            var currentProgress = padding + (e.Info.Width - (padding * 2)) / 100 * ConvertProgressForIndicator(Progress);
            // dif still holds the full centre-tick height, so the dot radius is 20 px.
            var radios = dif / 2;
            canvas.DrawCircle(currentProgress, horY, radios, progressPaint);

            // Side labels sit with their baseline 20 px above the track, left-aligned at the left
            // padding and right-aligned at the right padding.
            var textPadding = horY - 20;
            canvas.DrawText(AppResources.Left, padding, textPadding, leftBottomPaint);

            canvas.DrawText(AppResources.Right, e.Info.Width - padding, textPadding, rightBottomPaint);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Null-conditional because base constructors can raise property changes before
            // CanvasView is assigned.
            CanvasView?.InvalidateSurface();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A new binding context may feed a new Progress, so the sentence and canvas are
            // refreshed.
            OnPropertyChanged(nameof(TextBelow));
        }
        void SetImage()
        {
            // Bands on the offset from 50 pick one of seven figures: below -15, -15 to -11, -10 to
            // -6, -5 to 5, 6 to 10, 11 to 15, and above 15; e.g. Progress 38 gives -12 and the
            // second figure.
            var value = Progress - 50;

            if (value < -15)
            {
                ImageSource = "iconfrontalrechts3.svg";
            }
            else if (value < -10 && value >= -15)
            {
                ImageSource = "iconfrontalrechts2.svg";
            }
            else if (value < -5 && value >= -10)
            {
                ImageSource = "iconfrontalrechts1.svg";
            }
            else if (value >= -5 && value <= 5)
            {
                ImageSource = "iconfrontal0.svg";
            }
            else if (value > 5 && value <= 10)
            {
                ImageSource = "iconfrontallinks1.svg";
            }
            else if (value > 10 && value <= 15)
            {
                ImageSource = "iconfrontallinks2.svg";
            }
            else if (value > 15)
            {
                ImageSource = "iconfrontallinks3.svg";
            }
        }
        /// <summary>
        /// Mirrors the value around 50 so the dot moves to the side named by MoreToSide, e.g. 30
        /// becomes 70 and 70 becomes 30; values above 100 are drawn at the centre.
        /// </summary>
        int ConvertProgressForIndicator(int value)
        {
            if (value == 50) return value;

            var dif = value - 50;

            if (dif < 0)
            {
                return System.Math.Abs(dif) + 50;
            }

            if (dif > 50) return 50;

            return value - dif * 2;
        }
    }
}
