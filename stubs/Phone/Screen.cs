// Stand-in for the phone's screen and finger: walks the Xamarin.Forms page on top (dialogs and popups
// first), prints its visible elements, and finds an element by its text or AutomationId for a tap. Where a
// renderer stands between the user and the element, the screen shows and the finger uses its Android views:
// the address a web view loaded, the tab bar (absent where the renderer hid it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using View = Xamarin.Forms.View;

namespace Phone
{
    public static class Screen
    {
        public static Page TopPage(Application app, IEnumerable<Page> popups)
        {
            var popup = popups?.LastOrDefault();
            if (popup != null)
                return popup;
            var page = app.MainPage?.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
            while (page is NavigationPage navigation && navigation.CurrentPage != null)
                page = navigation.CurrentPage;
            return page;
        }

        /// <summary>Visible elements in drawing order, with their depth; item templates are expanded.</summary>
        public static IEnumerable<(Element Element, int Depth)> Walk(Element element, int depth = 0)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return (element, depth);
            foreach (var child in Children(element))
                foreach (var item in Walk(child, depth + 1))
                    yield return item;
        }

        private static readonly Dictionary<object, Element> templated = new Dictionary<object, Element>();

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case TabbedPage tabs:
                    return tabs.CurrentPage == null ? new Element[0] : new Element[] { tabs.CurrentPage };
                // Every row of the list is shown and can be tapped, not just the rows that fit on
                // the screen, as a real list would show.
                case ListView list:
                    return ListCells(list);
                case ItemsView items:
                    return FromTemplate(items.ItemsSource, items.ItemTemplate, items);
                case Layout layout when BindableLayout.GetItemsSource(layout) != null:
                    return FromTemplate(BindableLayout.GetItemsSource(layout), BindableLayout.GetItemTemplate(layout), layout);
                case ViewCell cell:
                    return new Element[] { cell.View };
            }
            return ((IElementController)element).LogicalChildren.ToList();
        }

        private static IEnumerable<Element> ListCells(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < cells.Count; i++)
                yield return cells[i];
        }

        private static IEnumerable<Element> FromTemplate(IEnumerable source, DataTemplate template, Element parent)
        {
            if (source == null || template == null)
                yield break;
            foreach (var item in source)
            {
                if (!templated.TryGetValue(item, out var content))
                {
                    var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, parent) : template;
                    content = chosen.CreateContent() as Element;
                    if (content == null)
                        continue;
                    content.BindingContext = item;
                    templated[item] = content;
                }
                yield return content;
            }
        }

        public static string Describe(Element element)
        {
            var id = string.IsNullOrEmpty(element.AutomationId) ? "" : $" #{element.AutomationId}";
            var off = element is VisualElement visual && !visual.IsEnabled ? " (disabled)" : "";
            var tappable = IsTappable(element) ? " [tap]" : "";
            switch (element)
            {
                case Page page:
                    return $"== {page.Title} ({page.GetType().Name}){id}";
                case Button button:
                    return $"button \"{button.Text}\"{id}{off}";
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    return string.IsNullOrEmpty(text) && id == "" && tappable == "" ? null : $"label \"{text}\"{id}{tappable}{off}";
                case Entry entry:
                    return $"entry{id} placeholder=\"{entry.Placeholder}\" text=\"{(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}\"{off}";
                case Switch toggle:
                    return $"switch{id} {(toggle.IsToggled ? "on" : "off")}{off}";
                case CheckBox check:
                    return $"checkbox{id} {(check.IsChecked ? "on" : "off")}{off}";
                case Picker picker:
                    return $"picker{id} \"{(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : null)}\" of [{string.Join(", ", picker.Items)}]{off}";
                case DatePicker date:
                    return $"date{id} {date.Date:yyyy-MM-dd}{off}";
                case WebView web:
                    return $"web{id} {(Platform.GetRenderer(web) as WebViewRenderer)?.Control.Url}";
                case ProgressBar bar:
                    return $"progress{id} {bar.Progress:P0}";
                case ActivityIndicator busy:
                    return busy.IsRunning ? $"busy{id}" : null;
            }
            return id != "" || tappable != "" ? $"{element.GetType().Name}{id}{tappable}{off}" : null;
        }

        public static string Print(Page page)
        {
            var text = new StringBuilder();
            if (page is TabbedPage tabs && TabBar(tabs) != null)
                text.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(c => (c == tabs.CurrentPage ? "*" : "") + (string.IsNullOrEmpty(c.AutomationId) ? c.Title : c.AutomationId)
                    + (Plugin.Badge.Abstractions.TabBadge.GetBadgeText(c) is string badge ? $" (badge {badge})" : ""))));
            foreach (var (element, depth) in Walk(page))
            {
                var line = Describe(element);
                if (line != null)
                    text.Append(' ', depth).AppendLine(line);
            }
            return text.ToString();
        }

        public static bool IsTappable(Element element) =>
            element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        public static string TextOf(Element element)
        {
            switch (element)
            {
                case Button button: return button.Text;
                case Label label: return label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                case Entry entry: return entry.Placeholder;
                case Page page: return page.Title;
            }
            return null;
        }

        public static Element Find(Page page, string target)
        {
            var all = Walk(page).Select(e => e.Element).ToList();
            return all.FirstOrDefault(e => e.AutomationId == target)
                ?? all.FirstOrDefault(e => e.FindByName<Element>(target) == e)
                ?? all.FirstOrDefault(e => string.Equals(TextOf(e)?.Trim(), target, StringComparison.OrdinalIgnoreCase))
                ?? all.FirstOrDefault(e => TextOf(e)?.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>Taps what a finger on the element would reach: the element itself or the nearest tappable ancestor.</summary>
        public static bool Tap(Page page, string target)
        {
            if (page is TabbedPage tabs)
            {
                var tab = tabs.Children.FirstOrDefault(c => c.AutomationId == target || c.Title == target);
                var bar = TabBar(tabs);
                if (tab != null && bar != null)
                {
                    ((BottomNavigationView)bar.Parent).SelectedItemId = tabs.Children.IndexOf(tab);
                    return true;
                }
            }
            var element = Find(page, target);
            for (var e = element; e != null; e = e.Parent)
            {
                switch (e)
                {
                    case Button button when button.IsEnabled:
                        button.SendClicked();
                        return true;
                    case View view when IsTappable(view):
                        // Each tap recognizer fires once, whatever its NumberOfTapsRequired, where
                        // a real finger would have to tap that many times.
                        foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                            gesture.SendTapped(view);
                        return true;
                    case Cell cell when cell.Parent is ListView list:
                        var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                        list.NotifyRowTapped(cells.IndexOf(cell), cell);
                        return true;
                }
                if (templated.ContainsValue(e))
                {
                    var owner = FindOwner(page, e);
                    if (owner is CollectionView collection)
                    {
                        collection.SelectedItem = e.BindingContext;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>The tabbed page's bar of tabs, as its renderer shows it; null where the renderer hid it.</summary>
        private static BottomNavigationMenuView TabBar(TabbedPage tabs)
        {
            var views = new Stack<Android.Views.View>(new[] { Platform.GetRenderer(tabs)?.View });
            while (views.Count > 0)
            {
                var view = views.Pop();
                if (view is BottomNavigationMenuView bar)
                    return bar.Visibility == ViewStates.Visible ? bar : null;
                for (var i = 0; view is ViewGroup group && i < group.ChildCount; i++)
                    views.Push(group.GetChildAt(i));
            }
            return null;
        }

        private static Element FindOwner(Page page, Element content) =>
            Walk(page).Select(w => w.Element).FirstOrDefault(e => Children(e).Contains(content));
    }
}
