using System.Collections;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A stack of one view per item of ItemsSource, made from ItemTemplate (a view cell, whose
    /// view is taken) with the item as its binding context. Rebuilt when ItemsSource or
    /// ItemTemplate changes.
    /// </summary>
    public class Repeater : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Repeater)b).Populate());

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Repeater), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Repeater)b).Populate());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        private void Populate()
        {
            Children.Clear();
            if (ItemsSource == null || ItemTemplate == null)
                return;

            foreach (var item in ItemsSource)
            {
                var view = ((ViewCell)ItemTemplate.CreateContent()).View;
                view.BindingContext = item;
                Children.Add(view);
            }
        }
    }
}
