// Stand-in for the Xamarin.FFImageLoading.Forms package (FFImageLoading.Forms): the image view
// with its bindable Source and its settings, and the string-to-ImageSource converter. No image is decoded.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        // Source is bound in the XAML; the other settings are only ever written there as plain values.
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(CachedImage));

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Aspect Aspect { get; set; } = Aspect.AspectFit;
        public bool DownsampleToViewSize { get; set; }
        public ImageSource LoadingPlaceholder { get; set; }
        public ImageSource ErrorPlaceholder { get; set; }

        public List<ITransformation> Transformations { get; } = new List<ITransformation>();
    }

    // A file name or a URL becomes a file or URI image source, as in Xamarin.Forms.
    public class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) =>
            new Xamarin.Forms.ImageSourceConverter().ConvertFromInvariantString(value);
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
