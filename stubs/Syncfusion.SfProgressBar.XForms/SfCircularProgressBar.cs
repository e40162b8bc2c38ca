// Stand-in for the Syncfusion.Xamarin.SfProgressBar package (Syncfusion.XForms.ProgressBar): a
// circular progress bar holding a content view, with its bindable progress, maximum and colours.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public abstract class ProgressBarBase : ContentView
    {
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(ProgressBarBase), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(ProgressBarBase), 100d);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create(nameof(TrackColor), typeof(Color), typeof(ProgressBarBase), Color.Default);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(ProgressBarBase), Color.Default);

        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public Color TrackColor { get => (Color)GetValue(TrackColorProperty); set => SetValue(TrackColorProperty, value); }
        public Color ProgressColor { get => (Color)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }
    }

    public class SfCircularProgressBar : ProgressBarBase
    {
    }
}
