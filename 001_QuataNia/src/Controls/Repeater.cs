using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// A stack of one view per item of ItemsSource, made from ItemTemplate (a view cell, whose
    /// view is taken) with the item as its binding context. Rebuilt when ItemsSource,
    /// ItemTemplate or the collection (if it notifies) changes.
    /// </summary>
    public class Repeater : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null, BindingMode.OneWay,
                propertyChanged: (b, o, n) => ((Repeater)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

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

        private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldCollection)
                oldCollection.CollectionChanged -= OnCollectionChanged;
            if (newItems is INotifyCollectionChanged newCollection)
                newCollection.CollectionChanged += OnCollectionChanged;
            Populate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Populate();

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
