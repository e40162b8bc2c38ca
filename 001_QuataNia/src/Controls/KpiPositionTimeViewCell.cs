using Xamarin.Forms;

namespace QuataNia.Controls
{
    /// <summary>
    /// The list cell of a KpiPositionTime card; ParentContext is the list's page view model, from
    /// which the card takes its details command.
    /// </summary>
    public class KpiPositionTimeViewCell : ViewCell
    {
        public static readonly BindableProperty ParentContextProperty =
            BindableProperty.Create(nameof(ParentContext), typeof(object), typeof(KpiPositionTimeViewCell), null, BindingMode.OneWay);

        public object ParentContext
        {
            get => GetValue(ParentContextProperty);
            set => SetValue(ParentContextProperty, value);
        }
    }
}
