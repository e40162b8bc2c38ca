/*
 * Two internal enums for LED colors and patterns. The Pattern values are explicit, so reordering
 * its members keeps their codes.
 */
namespace QuataNia.ViewModels
{
    enum LedColor
    {
        Green,
        Red,
        Orange,
        Blue
    }

    enum Pattern
    {
        LongLasting = 0,
        ShortLasting = 1,
        Blinking = 2,
        Lasting = 3
    }

}
