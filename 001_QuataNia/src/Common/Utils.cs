/*
 * An extension method that renders a Color as an #AARRGGBB string.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuataNia.Common
{
    public static class Utils
    {
        public static string GetHexString(this Color color)
        {
            int r = (int)(color.R * 255);
            int g = (int)(color.G * 255);
            int b = (int)(color.B * 255);
            int a = (int)(color.A * 255);

            // Each channel from 0 to 1 is scaled and truncated, alpha first: Color(1, 0.5, 0, 1)
            // gives 255, 127, 0, 255, so the result is "#FF7F0000".
            return String.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", a, r, g, b);
        }
    }
}
