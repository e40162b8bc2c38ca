using Xamarin.Forms;

namespace QuataNia.Effects
{
    /// <summary>
    /// Keeps the bottom tab bar from shifting its items; Android exports it as
    /// "QuataNia.NoShiftEffect".
    /// </summary>
    public class NoShiftEffect : RoutingEffect
    {
        public NoShiftEffect() : base("QuataNia.NoShiftEffect")
        {
        }
    }
}
