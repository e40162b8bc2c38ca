/*
 * Maps the three exercise ratings between their string names and the integer codes 0 to 2, in both
 * directions.
 */
using System;

namespace QuataNia.Common.Enums
{
    public class ExerciseRating
    {
        /// <summary>
        /// These are const rather than static readonly because the switch statements below need
        /// compile-time constants as case labels.
        /// </summary>
        public const string TooHeavy = "TooHeavy";
        public const string Precisely = "Precisely";
        public const string TooEasy = "TooEasy";

        public const int TooHeavyCode = 0;
        public const int PreciselyCode = 1;
        public const int TooEasyCode = 2;

        /// <summary>
        /// The match is case-sensitive: RateToCode("Precisely") returns 1, while "precisely", null
        /// or any other string falls to default and throws ArgumentException.
        /// </summary>
        public static int RateToCode(string rate)
        {
            switch (rate)
            {
                case TooEasy:
                    return TooEasyCode;
                case Precisely:
                    return PreciselyCode;
                case TooHeavy:
                    return TooHeavyCode;
                default:
                    throw new ArgumentException("Unknown rate");
            }
        }

        /// <summary>
        /// The inverse of RateToCode: CodeToRate(2) returns "TooEasy", and any value outside 0 to 2
        /// throws.
        /// </summary>
        public static string CodeToRate(int rate)
        {
            switch (rate)
            {
                case TooEasyCode:
                    return TooEasy;
                case PreciselyCode:
                    return Precisely;
                case TooHeavyCode:
                    return TooHeavy;
                default:
                    throw new ArgumentException("Unknown rate");
            }
        }
    }
}
