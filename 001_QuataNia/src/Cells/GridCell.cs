namespace QuataNia.Cells
{
    /// <summary>
    /// Timing shared by tappable grid cells.
    /// </summary>
    public static class GridCell
    {
        /// <summary>
        /// How long, in milliseconds, a tapped cell shows its highlight.
        /// </summary>
        public const int AnimationTimeout = 150;
    }
}
