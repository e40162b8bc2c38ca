/*
 * Divides the allocated height evenly among the rows so every item fits: on size allocation it
 * counts ItemsSource and sets RowHeight.
 */
using Xamarin.Forms;

namespace QuataNia.Controls
{
    public class ScaledListView : ListView
    {
        protected override void OnSizeAllocated(double width, double height)
        {
            var bc = this.BindingContext;
            if (bc != null)
            {
                var items = this.ItemsSource;

                if (items != null)
                {
                    int count = 0;

                    foreach (var item in items)
                    {
                        count++;
                    }

                    // Height 500 with 3 items gives 166; an empty list keeps RowHeight.
                    if (count > 0)
                        this.RowHeight = (int)System.Math.Truncate(height / count);
                }

                base.OnSizeAllocated(width, height);
                
            }
        }
    }
}
