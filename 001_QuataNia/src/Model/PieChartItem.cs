namespace QuataNia.Model
{
    /// <summary>
    /// Only the ratio of Value to the chart's total matters, so values need no fixed scale.
    /// </summary>
    public class PieChartItem
    {
        /// <summary>
        /// Gets or sets the value of the pie "slice"
        /// </summary>
        public float Value { get; set; }

        /// <summary>
        /// Gets or sets the item's legend title as it appears in the pie chart legend
        /// </summary>
        public string Legend { get; set; }

        /// <summary>
        /// Gets or sets the color as a HEX value
        /// </summary>
        public string Color { get; set; }
    }
}
