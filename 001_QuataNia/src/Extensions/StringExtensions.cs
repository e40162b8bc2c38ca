using System;
using SkiaSharp;

namespace QuataNia.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Turns a clip command such as "000A00" into its bytes (00 0A 00). Throws FormatException
        /// for an odd length or a character that is not a hex digit.
        /// </summary>
        public static byte[] FromHexString(this string hex)
        {
            return Convert.FromHexString(hex);
        }

        /// <summary>
        /// Parses "#RRGGBB" or "#AARRGGBB" (the '#' may be left out).
        /// </summary>
        public static SKColor ToSKColor(this string hex)
        {
            return SKColor.Parse(hex);
        }
    }
}
