using System.Collections.ObjectModel;
using System.Linq;
using QuataNia.Controls;
using Xamarin.Forms;
using Xunit;

namespace QuataNia.Tests
{
    public class RepeaterTests
    {
        [Fact]
        public void RepeaterShowsOneViewPerItemWithTheItemAsItsContextAndFollowsTheCollection()
        {
            var items = new ObservableCollection<string> { "profile", "privacy" };
            var repeater = new Repeater
            {
                ItemTemplate = new DataTemplate(() => new ViewCell { View = new ContentView() }),
                ItemsSource = items,
            };
            Assert.Equal(items, repeater.Children.Select(child => child.BindingContext));

            items.Add("about");
            items.RemoveAt(0);
            Assert.Equal(new[] { "privacy", "about" }, repeater.Children.Select(child => child.BindingContext));
        }
    }
}
