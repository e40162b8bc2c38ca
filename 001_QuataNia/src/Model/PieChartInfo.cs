using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace QuataNia.Model
{
    /// <summary>
    /// representation of the binded object for the insights pie chart
    /// </summary>
    public class PieChartInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the item's hex color used for the Legend on the pie chart.
        /// </summary>
        public string LegendColor { get; set; }

        /// <summary>
        /// Gets or sets the item's hex color used for the slice Value on the pie chart.
        /// </summary>
        public string SliceValueColor { get; set; }

        /// <summary>
        /// Gets or sets collection of models that generate data for a pie chart
        /// </summary>
        public List<PieChartItem> Items { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// convert item values into a list of percent discretions of the circumfrence of a pie chart
        /// </summary>
        /// <returns>list of percents for the pie chart</returns>
        public List<float> CalculatePercentages()
        {
            //converts a list of items into a list of float percents
            var percentages = new List<float>();
            // With no items the result is an empty list, never null.
            if (Items is null) {
                return percentages;
            }
            // Each share is its value over this sum. For values 1 and 3 the sum is 4, giving 0.25
            // and 0.75.
            var sum = Items.Sum(i => i.Value);
            percentages = Items.Select(d =>
            {
                // An all-zero chart would otherwise divide by zero.
                if (sum == 0)
                {
                    return 0;
                }
                var value = d.Value / sum;
                // Mixed signs give shares outside 0 to 1. For values 2 and -1 the sum is 1, so
                // both slices come out as 0.
                if (float.IsNaN(value) || value > 1 || value < 0)
                {
                    return 0;
                }
                return value;
            }).ToList();
            return percentages;
        }
    }
}
