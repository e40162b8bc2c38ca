// Stand-in for the CarouselView.FormsPlugin package: a view that shows the item of ItemsSource at
// Position through ItemTemplate (a template selector picks per item) and raises PositionSelected
// when the position changes; and the Android renderer's Init that MainActivity calls.
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl), null, propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CarouselViewControl), null, propertyChanged: (b, o, n) => ((CarouselViewControl)b).ShowItem());
        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay, propertyChanged: OnPositionChanged);

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public int Position { get => (int)GetValue(PositionProperty); set => SetValue(PositionProperty, value); }

        public event EventHandler<PositionSelectedEventArgs> PositionSelected;

        static void OnPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var carousel = (CarouselViewControl)bindable;
            carousel.ShowItem();
            carousel.PositionSelected?.Invoke(carousel, new PositionSelectedEventArgs { NewValue = (int)newValue });
        }

        void ShowItem()
        {
            var item = ItemsSource?.Cast<object>().ElementAtOrDefault(Position);
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            var view = item == null ? null : template?.CreateContent() as View;
            if (view != null)
                view.BindingContext = item;
            Content = view;
        }
    }

    public class PositionSelectedEventArgs : EventArgs
    {
        public int NewValue { get; set; }
    }
}

namespace CarouselView.FormsPlugin.Android
{
    public static class CarouselViewRenderer
    {
        // The native renderer needs no set-up here: the view is drawn by the stand-in host.
        public static void Init()
        {
        }
    }
}
