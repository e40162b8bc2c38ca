namespace QuataNia.Converters
{
    /// <summary>
    /// The clip icon of the header: connected when the status is true, disconnected otherwise.
    /// </summary>
    public class ClipImageStatusConverter : BoolToValueConverter<string>
    {
        public ClipImageStatusConverter() : base("clip_connected.svg", "clip_disconnected.svg")
        {
        }
    }
}
