/*
 * Draws a position-time statistic card on a SkiaSharp canvas: a gradient badge while IsInPosition
 * is true, the Title text on the left and CurrentValue right-aligned. Bindable property callbacks
 * drive repaints. A change to IsInPosition starts a short timed repaint animation, a rise in
 * CurrentValue briefly shows the well-done notification, and IsActive swaps the active or inactive
 * colours. OnBindingContextChanged picks the details command from the parent cell's view model
 * according to the card's name. The constructor reads the system font scale and a font family
 * once, and every later paint uses them.
 */
namespace QuataNia.Controls
{
    using System;
    using System.Reactive;
    using System.Threading.Tasks;
    using ReactiveUI;
    using ReactiveUI.Fody.Helpers;
    using SkiaSharp;
    using SkiaSharp.Views.Forms;
    using QuataNia.Extensions;
    using QuataNia.Model;
    using QuataNia.Services;
    using QuataNia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using QuataNia.Services.Interfaces;
    using Splat;
    using QuataNia.Views;

    public partial class KpiPositionTime : ContentView
    {
        /// <summary>
        /// Set to true when a CurrentValue increase starts the well-done sequence, and cleared
        /// about 1.4 seconds later, after both delays have finished.
        /// </summary>
        private bool IsSuccessAnimationShown = false;
        /// <summary>
        /// Shared handle name: AbortAnimation and Commit both use it, so a new progress animation
        /// replaces any one still running instead of running alongside it.
        /// </summary>
        private const string AnimationName = "FluentProgressAnimation";


        /// <summary>
        /// Multiplies the paint text size, so the canvas text follows the user's system font-size
        /// setting.
        /// </summary>
        private readonly float _systemFontScale;


        public static readonly BindableProperty IconSourceProperty =
            BindableProperty.Create(nameof(IconSource), typeof(string), typeof(KpiPositionTime), string.Empty, BindingMode.OneWay, null, null, null, null, null);

        public static readonly BindableProperty IsActiveProperty =
            BindableProperty.Create(nameof(IsActive), typeof(bool), typeof(KpiPositionTime), true, BindingMode.OneWay, null, IsActivePropertyChanged, null, null, null);

        public bool IsActive
        {
            get => (bool)GetValue(IsActiveProperty);
            set => SetValue(IsActiveProperty, value);
        }

        public string IconSource
        {
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title), typeof(string), typeof(KpiPositionTime), string.Empty, BindingMode.OneWay, null, null, null, null, null);

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly BindableProperty CurrentValueProperty =
            BindableProperty.Create(nameof(CurrentValue), typeof(int), typeof(KpiPositionTime), default(int), BindingMode.OneWay, null, CurrentValuePropertyChanged, null, null, null);

        public int CurrentValue
        {
            get => (int)GetValue(CurrentValueProperty);
            set => SetValue(CurrentValueProperty, value);
        }

        public static readonly BindableProperty IsNotificationWellDoneVisibleProperty =
            BindableProperty.Create(nameof(IsNotificationWellDoneVisible), typeof(bool), typeof(KpiPositionTime), default(bool), BindingMode.OneWay, null, null, null, null, null);

        public bool IsNotificationWellDoneVisible
        {
            get => (bool)GetValue(IsNotificationWellDoneVisibleProperty);
            set => SetValue(IsNotificationWellDoneVisibleProperty, value);
        }

        public static readonly BindableProperty IsNotificationTryAgainVisibleProperty =
            BindableProperty.Create(nameof(IsNotificationTryAgainVisible), typeof(bool), typeof(KpiPositionTime), default(bool), BindingMode.OneWay, null, null, null, null, null);

        public bool IsNotificationTryAgainVisible
        {
            get => (bool)GetValue(IsNotificationTryAgainVisibleProperty);
            set => SetValue(IsNotificationTryAgainVisibleProperty, value);
        }

        public static readonly BindableProperty GoToDetailsCommandProperty =
            BindableProperty.Create(nameof(GoToDetailsCommand), typeof(ReactiveCommand<Unit, Unit>), typeof(KpiPositionTime), default(ReactiveCommand<Unit, Unit>), BindingMode.OneWay, null, null, null, null, null);

        public ReactiveCommand<Unit, Unit> GoToDetailsCommand
        {
            get => (ReactiveCommand<Unit, Unit>)GetValue(GoToDetailsCommandProperty);
            set => SetValue(GoToDetailsCommandProperty, value);
        }

        public static readonly BindableProperty IsInPositionProperty =
            BindableProperty.Create(nameof(IsInPosition), typeof(bool), typeof(KpiPositionTime), false, BindingMode.OneWay, null, IsInPositionPropertyChanged, null, null, null);

        public bool IsInPosition
        {
            get => (bool)GetValue(IsInPositionProperty);
            set => SetValue(IsInPositionProperty, value);
        }

        public static readonly BindableProperty IsClipConnectedProperty =
            BindableProperty.Create(nameof(IsClipConnected), typeof(bool), typeof(KpiPositionTime), default(bool), BindingMode.OneWay, null, IsClipConnectedPropertyChanged, null, null, null);

        public bool IsClipConnected
        {
            get => (bool)GetValue(IsClipConnectedProperty);
            set => SetValue(IsClipConnectedProperty, value);
        }

        [Reactive]
        public Color BackColor { get; set; }
        [Reactive]
        public SKColor TextColor { get; set; }

        [Reactive]
        private string FontFamily { get; set; }

        [Reactive]
        private bool isInPostion { get; set; }
        Color ActiveBackColor = Color.White;
        SKColor ActiveTextColor = "#313435".ToSKColor();

        Color InActiveBackColor = Color.FromHex("#d9d9d9");
        SKColor InActiveTextColor = "#d9d9d9".ToSKColor();

        /// <summary>
        /// Repaints first, so the new number appears even when no notification is shown.
        /// </summary>
        private static async void CurrentValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is KpiPositionTime view))
                return;

            view.CanvasView.InvalidateSurface();
            // A jump from 0 straight to 2 or more, for example 0 to 5, repaints without a
            // notification. A step from 0 to 1 falls through and shows it.
            if ((int)oldValue == 0 && (int)newValue > 1)
            {
                return;
            }

            // Only an increase triggers the notification. For example, 3 to 4 shows it for 500 ms
            // and clears the flag at about 1400 ms, while 4 to 3 only repaints.
            if ((int)newValue != 0 && (int)newValue > (int)oldValue)
            {
                view.IsSuccessAnimationShown = true;
                view.IsNotificationWellDoneVisible = true;

                await Task.Delay(500);

                view.IsNotificationWellDoneVisible = false;

                await Task.Delay(900);

                view.IsSuccessAnimationShown = false;



            }
        }

        private static async void IsInPositionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as KpiPositionTime;
            if (control != null && newValue != oldValue)
            {
                var newInPosition = (bool)newValue;
                var oldIsInPosition = (bool)oldValue;

                // Becoming true runs repaints over 400 ms. Becoming false commits a zero-length
                // animation, which also cancels any animation still running under the same name.
                if (newInPosition == true)
                {
                    control.AnimateProgress(0, 100, 400);

                }
                else
                {
                    control.AnimateProgress(0, 0, 0);
                }
            }
        }

        /// <summary>
        /// The colours are set before InitializeComponent, so the first layout and paint already
        /// use the active scheme that matches IsActive's default of true.
        /// </summary>
        public KpiPositionTime()
        {
            BackColor = ActiveBackColor;
            TextColor = ActiveTextColor;
            InitializeComponent();
            // Read once here. A later change to the system font scale is not picked up by this
            // instance.
            _systemFontScale = DependencyService.Get<IApplicationInfo>().GetSystemFontScale();
            try
            {
                // On iOS the font family comes from the device-info service resolved through
                // Splat. Other platforms use Skia's default typeface family. If either lookup
                // throws, FontFamily keeps its previous value.
                if (Device.RuntimePlatform == "iOS")
                {
                    FontFamily = Locator.Current.GetService<IDeviceInfoService>().GetDefaultFontFamilyName();
                }
                else
                {
                    FontFamily = SKTypeface.Default.FamilyName;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Taps on an inactive card are ignored. Otherwise the ClickEffect overlay is shown for 300
        /// ms as tap feedback.
        /// </summary>
        private async void OnViewTapped(object sender, EventArgs args)
        {
            if (!IsActive)
                return;

            ClickEffect.IsVisible = true;
            await Task.Delay(300);
            ClickEffect.IsVisible = false;
        }

        /// <summary>
        /// The callback ignores the interpolated value between start and end and only invalidates
        /// the canvas, so the effect is a repaint about every 16 ms for the given time in
        /// milliseconds.
        /// </summary>
        private void AnimateProgress(int start, int end, uint time = 1000)
        {
            var animation = new Animation((v) => 
            {
                try
                {
                    CanvasView.InvalidateSurface();
                }
                catch (Exception ex)
                {

                }
            }, (double)start, (double)end);
            this.AbortAnimation(AnimationName);
            animation.Commit(this, AnimationName, 16, time, Easing.Linear, (d, b) =>
            {

            });
        }

        protected virtual void OnPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();

            // Width and Height are in device-independent units, while args.Info is in pixels.
            var screenViewXRatio = (float)(Width);
            var screenViewYRatio = (float)(Height);

            // xRatio converts layout units to pixels. For example, a 1080-pixel canvas in a view
            // 360 wide gives 3, and every coordinate and size below is scaled by it.
            var xRatio = args.Info.Width / screenViewXRatio;
            var yRatio = 3 / xRatio;

            var width = info.Width;
            var height = info.Height;

            if (IsInPosition)
            {
                using (SKPaint paintRingBack = new SKPaint())
                {
                    paintRingBack.IsAntialias = true;

                    // The gradient spans the full canvas width, but the clip below leaves only a
                    // small rounded square of it visible.
                    using (SKShader shaderRingBackground = SKShader.CreateLinearGradient(
                        new SKPoint(0, 0), new SKPoint(width, 0), new[] { "#024E58".ToSKColor(), "#049caf".ToSKColor() }, null, SKShaderTileMode.Clamp))
                    {
                        paintRingBack.Shader = shaderRingBackground;
                        canvas.Save();
                        // With xRatio 3, the clip is the rectangle from (24,30) to (150,156) with
                        // a corner radius of 60, which gives a heavily rounded badge. Save and
                        // Restore keep this clip from affecting the text drawn afterwards.
                        canvas.ClipRoundRect(new SKRoundRect(new SKRect(8 * xRatio, 10 * xRatio, 50 * xRatio, 52 * xRatio), 20 * xRatio, 20 * xRatio), SKClipOperation.Intersect, true);
                        var rectRadiusClick = 5 * xRatio;
                        var rectRoundClick = new SKRoundRect(new SKRect(0, 0, width, height), rectRadiusClick, rectRadiusClick);
                        canvas.DrawRoundRect(rectRoundClick, paintRingBack);
                        canvas.Restore();
                    }
                }
            }

            // Uses the family chosen in the constructor.
            SKTypeface textTypeface = SKTypeface.FromFamilyName(FontFamily, SKFontStyle.Normal);

            SKColor textColor = TextColor;
            // The text size is the platform's Medium label size, converted to pixels by xRatio and
            // scaled by the system font scale. The Xor blend mode combines the text with the
            // pixels already on the canvas.
            using (SKPaint paintText = new SKPaint
            {
                IsAntialias = true,
                TextSize = (float)(Device.GetNamedSize(NamedSize.Medium, typeof(Label)) * xRatio * _systemFontScale),
                Typeface = textTypeface,
                Color = textColor,
                Style = SKPaintStyle.Fill,
                BlendMode = SKBlendMode.Xor
            })
            {

                var bounds = new SKRect();
                paintText.MeasureText(Title, ref bounds);

                var xText = (float)((60) * xRatio);
                // Subtracting the measured MidY centres the glyphs vertically, because DrawText
                // places the baseline at y.
                var yText = (float)(height / 2f - (float)bounds.MidY);
                canvas.DrawText(Title, xText, yText, paintText);

                // The same bounds object is reused, so it now holds the value's extent. The value
                // shares the title's baseline.
                paintText.MeasureText(CurrentValue.ToString(), ref bounds);
                var marginRight = (float)(12) * xRatio;
                // The value is right-aligned: its left edge is placed so the text ends 12 * xRatio
                // pixels before the right edge, for example 36 px when xRatio is 3.
                xText = (float)(width - bounds.Width - marginRight);
                canvas.DrawText(CurrentValue.ToString(), xText, yText, paintText);
            }

            canvas.Flush();
        }


        /// <summary>
        /// Delegates to ChangeCardActiveState, which switches the colour pair and repaints.
        /// </summary>
        private static void IsActivePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var card = bindable as KpiPositionTime;
            if (newValue == oldValue)
                return;

            card?.ChangeCardActiveState((bool)newValue);
        }

        /// <summary>
        /// Only a repaint is needed. The shown paint code does not read IsClipConnected.
        /// </summary>
        private static void IsClipConnectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as KpiPositionTime;
            if (newValue == oldValue)
                return;

            control.CanvasView?.InvalidateSurface();
        }
        /// <summary>
        /// BackColor and TextColor are reactive properties. TextColor is read by OnPaintSurface, so
        /// the explicit invalidate applies the new text colour immediately.
        /// </summary>
        private void ChangeCardActiveState(bool isActive)
        {
            if (isActive)
            {
                BackColor = ActiveBackColor;
                TextColor = ActiveTextColor;
            }
            else
            {
                BackColor = InActiveBackColor;
                TextColor = InActiveTextColor;
            }

            CanvasView.InvalidateSurface();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The command is wired only when the control sits directly inside a
            // KpiPositionTimeViewCell, whose ParentContext supplies the page view model.
            if (Parent is KpiPositionTimeViewCell viewCell)
            {

                OfficeCoachCard card = BindingContext as OfficeCoachCard;
                OfficeCoachCardsPageViewModel vm = viewCell.ParentContext as OfficeCoachCardsPageViewModel;
                if ((vm is null) == false && (card is null) == false)
                {
                    if (!(vm is null))
                    {
                        // Only the two listed card names map to commands. Any other name leaves
                        // GoToDetailsCommand at its current value.
                        switch (card.CardName)
                        {
                            case "uprightPhases":
                                this.SetValue(GoToDetailsCommandProperty, vm.UprightPeriodsDetailsCommand);
                                break;
                            case "leanbacks":
                                this.SetValue(GoToDetailsCommandProperty, vm.LeanbacksDetailsCommand);
                                break;
                        }
                    }
                }
            }
        }
    }
}
