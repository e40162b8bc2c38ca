// Stand-in for the Xamarin.FFImageLoading.Forms package (FFImageLoading.Forms): the image view
// with its bindable properties, and the string-to-ImageSource converter. No image is decoded.
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : View
    {
        public static readonly BindableProperty SourceProperty = Create<ImageSource>(nameof(Source));
        public static readonly BindableProperty AspectProperty = Create(nameof(Aspect), Aspect.AspectFit);
        public static readonly BindableProperty DownsampleToViewSizeProperty = Create<bool>(nameof(DownsampleToViewSize));
        public static readonly BindableProperty LoadingPlaceholderProperty = Create<ImageSource>(nameof(LoadingPlaceholder));
        public static readonly BindableProperty ErrorPlaceholderProperty = Create<ImageSource>(nameof(ErrorPlaceholder));

        static BindableProperty Create<T>(string name, T defaultValue = default) =>
            BindableProperty.Create(name, typeof(T), typeof(CachedImage), defaultValue);

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Aspect Aspect
        {
            get => (Aspect)GetValue(AspectProperty);
            set => SetValue(AspectProperty, value);
        }

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }

        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        public ImageSource ErrorPlaceholder
        {
            get => (ImageSource)GetValue(ErrorPlaceholderProperty);
            set => SetValue(ErrorPlaceholderProperty, value);
        }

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
