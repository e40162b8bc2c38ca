/*
 * Inverts a boolean: true gives false, anything else gives true.
 */
namespace QuataNia.Converters
{
    public class NegateBooleanConverter : BoolToValueConverter<bool>
    {
        public NegateBooleanConverter() : base(false, true)
        {
        }
    }
}
