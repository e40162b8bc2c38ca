// Stand-in for the Syncfusion.Xamarin.SfPicker package (Syncfusion.SfPicker.XForms): a dialog
// picker. While IsOpen it shows a header, one Xamarin.Forms Picker per column (ItemsSource holds
// the columns, SelectedItem one item per column) and OK/Cancel buttons. A new selection raises
// SelectionChanged; OK and Cancel raise their events and close the dialog.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    /// <summary>
    /// Show rebuilds the whole content as this view's own Content whenever IsOpen,
    /// ColumnHeaderText, SelectedItem, ItemsSource or the source's column collection changes, and
    /// empties it on close. The mode, size, font, unselected colour and column-header look settings
    /// are stored but never applied in this stub.
    /// </summary>
    public enum PickerMode
    {
        Dialog,
    }

    public class SfPicker : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfPicker), null, propertyChanged: OnItemsSourceChanged);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfPicker), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPicker), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfPicker)b).Show());
        public static readonly BindableProperty ColumnHeaderTextProperty = BindableProperty.Create(nameof(ColumnHeaderText), typeof(object), typeof(SfPicker), null, propertyChanged: (b, o, n) => ((SfPicker)b).Show());

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }
        public object ColumnHeaderText { get => GetValue(ColumnHeaderTextProperty); set => SetValue(ColumnHeaderTextProperty, value); }

        public string HeaderText { get; set; }
        public Color HeaderTextColor { get; set; }
        public Color HeaderBackgroundColor { get; set; }
        public Color ColumnHeaderTextColor { get; set; }
        public Color ColumnHeaderBackgroundColor { get; set; }
        public FontAttributes ColumnHeaderFontAttribute { get; set; }
        public double ColumnHeaderHeight { get; set; }
        public bool ShowColumnHeader { get; set; }
        public bool ShowFooter { get; set; }
        public PickerMode PickerMode { get; set; }
        public double PickerHeight { get; set; }
        public double PickerWidth { get; set; }
        public double SelectedItemFontSize { get; set; }
        public Color SelectedItemTextColor { get; set; }
        public Color UnSelectedItemTextColor { get; set; }
        public Color OKButtonTextColor { get; set; }
        public Color CancelButtonTextColor { get; set; }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SelectionChangedEventArgs> OkButtonClicked;
        public event EventHandler<SelectionChangedEventArgs> CancelButtonClicked;
        public event EventHandler<ColumnLoadedEventArgs> OnColumnLoaded;

        object selectionWhenOpened;
        Grid shownColumns;

        // One column per list of the source.
        IList[] Columns() => (ItemsSource as IEnumerable)?.Cast<IList>().ToArray() ?? new IList[0];

        object SelectedIn(int column) => (SelectedItem as IList)?.Cast<object>().ElementAtOrDefault(column);

        void Show()
        {
            if (!IsOpen)
            {
                Content = null;
                shownColumns = null;
                return;
            }
            // The selection is remembered only on opening, while there is no content yet, so OK
            // and Cancel report as OldValue the selection from when the dialog opened, not the one
            // from the last rebuild.
            if (Content == null)
                selectionWhenOpened = SelectedItem;
            var columns = Columns();
            var headers = (ColumnHeaderText as IEnumerable)?.Cast<object>().ToList();
            var grid = shownColumns = new Grid();
            for (int i = 0; i < columns.Length; i++)
            {
                var loaded = new ColumnLoadedEventArgs { Column = i };
                OnColumnLoaded?.Invoke(this, loaded);
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = loaded.ColumnWidth > 0 ? new GridLength(loaded.ColumnWidth) : GridLength.Star });
                var picker = new Picker { ItemsSource = columns[i], SelectedItem = SelectedIn(i), TextColor = SelectedItemTextColor, Title = ShowColumnHeader ? headers?.ElementAtOrDefault(i)?.ToString() : null };
                picker.SelectedIndexChanged += (s, e) => Pick(grid);
                grid.Children.Add(picker, i, 0);
            }
            var ok = new Button { Text = "OK", TextColor = OKButtonTextColor };
            var cancel = new Button { Text = "Cancel", TextColor = CancelButtonTextColor };
            ok.Clicked += (s, e) => Close(OkButtonClicked);
            cancel.Clicked += (s, e) => Close(CancelButtonClicked);
            Content = new StackLayout
            {
                Children =
                {
                    new Label { Text = HeaderText, TextColor = HeaderTextColor, BackgroundColor = HeaderBackgroundColor },
                    grid,
                    new StackLayout { Orientation = StackOrientation.Horizontal, IsVisible = ShowFooter, Children = { cancel, ok } },
                },
            };
        }

        // The user picked an item in one of the shown columns.
        void Pick(Grid grid)
        {
            // Pickers of a grid that a later rebuild has replaced are ignored.
            if (grid != shownColumns)
                return;
            var picked = grid.Children.OfType<Picker>().Select(p => p.SelectedItem).ToList();
            // A new collection every time, so the property always changes; that raises
            // SelectionChanged and rebuilds the columns with the picks selected.
            SelectedItem = new ObservableCollection<object>(picked);
        }

        void Close(EventHandler<SelectionChangedEventArgs> clicked)
        {
            clicked?.Invoke(this, new SelectionChangedEventArgs { OldValue = selectionWhenOpened, NewValue = SelectedItem });
            IsOpen = false;
        }

        static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (SfPicker)bindable;
            picker.SelectionChanged?.Invoke(picker, new SelectionChangedEventArgs { OldValue = oldValue, NewValue = newValue });
            picker.Show();
        }

        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var picker = (SfPicker)bindable;
            if (oldValue is INotifyCollectionChanged oldColumns)
                oldColumns.CollectionChanged -= picker.OnColumnsChanged;
            if (newValue is INotifyCollectionChanged newColumns)
                newColumns.CollectionChanged += picker.OnColumnsChanged;
            picker.Show();
        }

        void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e) => Show();
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public object OldValue { get; set; }
        public object NewValue { get; set; }
    }

    public class ColumnLoadedEventArgs : EventArgs
    {
        public int Column { get; set; }
        public double ColumnWidth { get; set; }
    }
}
