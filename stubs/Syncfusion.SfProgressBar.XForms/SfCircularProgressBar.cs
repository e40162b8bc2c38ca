// Stand-in for the Syncfusion.Xamarin.SfProgressBar package (Syncfusion.XForms.ProgressBar): a
// circular progress bar holding a content view, with its bindable progress, maximum and colours.
using Xamarin.Forms;

namespace Syncfusion.XForms.ProgressBar
{
    public abstract class ProgressBarBase : ContentView
    {
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create("Progress", typeof(double), typeof(ProgressBarBase), 0d);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create("Maximum", typeof(double), typeof(ProgressBarBase), 100d);
        public static readonly BindableProperty TrackColorProperty = BindableProperty.Create("TrackColor", typeof(Color), typeof(ProgressBarBase), Color.Default);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create("ProgressColor", typeof(Color), typeof(ProgressBarBase), Color.Default);
    }

    public class SfCircularProgressBar : ProgressBarBase
    {
    }
}
