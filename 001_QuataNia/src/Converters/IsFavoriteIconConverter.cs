namespace QuataNia.Converters
{
    /// <summary>
    /// The favourite icon of an exercise: filled when it is a favourite, outlined when not.
    /// </summary>
    public class IsFavoriteIconConverter : BoolToValueConverter<string>
    {
        public IsFavoriteIconConverter() : base("favorite_active.svg", "favorite_inactive.svg")
        {
        }
    }
}
