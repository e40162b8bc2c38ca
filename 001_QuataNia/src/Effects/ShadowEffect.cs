using Xamarin.Forms;

namespace QuataNia.Effects
{
    /// <summary>
    /// A drop shadow of the given colour and blur radius, offset by DistanceX/DistanceY.
    /// </summary>
    public class ShadowEffect : RoutingEffect
    {
        public ShadowEffect() : base("QuataNia.ShadowEffect")
        {
        }

        public Color Color { get; set; }

        public float Radius { get; set; }

        public float DistanceX { get; set; }

        public float DistanceY { get; set; }
    }
}
