/*
 * Turns integer counts into whole-number percentages of their total, for pie chart slices.
 * Instances hold two or three counts given at construction and return each one's share, truncated
 * toward zero. The static RoundNumberList takes any list and hands out leftover points so the
 * shares can reach 100. A zero total gives NaN, which is mapped to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuataNia.Common
{
    class PercentagePieCalculation
    {
        private int firstValue;
        private int secondValue;
        private int thirdValue;

        internal PercentagePieCalculation(int firstValue, int secondValue, int thirdValue)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;
            this.thirdValue = thirdValue;
        }

        internal PercentagePieCalculation(int firstValue, int secondValue) : this(firstValue, secondValue, 0)
        { }

        /// <summary>
        /// Leaves all counts at 0, so the instance methods return 0 shares; CalculatePercantage
        /// does not use the stored counts.
        /// </summary>
        internal PercentagePieCalculation()
        { }

        internal (int, int, int) CalculateForThreePercentageValue()
        {
            var sum = firstValue + secondValue + thirdValue;
            return (CalculatePercentageForPie(firstValue, sum),
                CalculatePercentageForPie(secondValue, sum),
                CalculatePercentageForPie(thirdValue, sum));
        }

        /// <summary>
        /// The total is forValue plus all fromValues. For example, forValue 3 with fromValues 1 and
        /// 4 gives a sum of 8, and the 37.5 share is truncated to 37.
        /// </summary>
        internal int CalculatePercantage(int forValue, params int[] fromValues)
        {
            var sum = fromValues.Sum() + forValue;
            return CalculatePercentageForPie(forValue, sum);
        }

        internal (int, int) CalculateForTwoPercentageValue()
        {
            var sum = firstValue + secondValue;
            return (CalculatePercentageForPie(firstValue, sum),
                CalculatePercentageForPie(secondValue, sum));
        }

        /// <summary>
        /// Truncates rather than rounds, so the counts 1, 1, 1 give 33 each and total 99. A 0/0
        /// share is NaN, which maps to 0.
        /// </summary>
        private int CalculatePercentageForPie(int value, int sum)
        {
            try
            {
                var sumPercentage = ((double)(value) / sum) * 100;
                return double.IsNaN(sumPercentage) ? 0 : (int)(sumPercentage);
            }
            catch (DivideByZeroException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the same truncated whole-number share, typed as decimal for the dictionary used
        /// by RoundNumberList.
        /// </summary>
        private static decimal CalculatePercentage(int value, int sum)
        {
            try
            {
                var sumPercentage = ((double)(value) / sum) * 100;
                return double.IsNaN(sumPercentage) ? 0 : (int)sumPercentage;
            }
            catch (DivideByZeroException)
            {
                return 0;
            }
        }

        public static List<int> RoundNumberList(List<int> Numbers)
        {
            var sum = 0;
            var total = Numbers.Sum();

            var n = new Dictionary<int, decimal>();
            for (int i = 0; i < Numbers.Count; ++i)
            {
                var percent = CalculatePercentage(Numbers[i], total);
                n.Add(i, percent);
                sum += (int)percent;
            }

            if (sum > 100)
            {
                throw new Exception("The sum of all numbers is > 100.");
            }

            // When more points are missing than there are items, the shares are returned
            // unadjusted. For example, four items whose shares sum to 90 leave a gap of 10, which
            // exceeds 4. An empty list also ends here and yields an empty list.
            if (100 - sum > Numbers.Count)
            {
                Console.WriteLine("The sum of all numbers is too low for rounding: " + sum.ToString());
                return n.Select(n => (int)n.Value).ToList();
            }

            if (sum < 100)
            {
                // Hands out one extra point to each of the first 100 - sum entries in this order.
                // For example, the counts 1, 1, 1 give 33, 33, 33 with a sum of 99, so one point
                // goes to the first entry and the result is 34, 33, 33.
                n = n.OrderByDescending(n => n.Value - (int)n.Value).ToDictionary(x => x.Key, x => x.Value);
                var i = 0;
                var j = 100 - sum;
                foreach (var key in n.Keys.ToList())
                {
                    n[key] = n[key] + 1;
                    i++;
                    if (i >= j)
                    {
                        break;
                    }
                }
                // Sorting by key restores the input order, so each result position matches its
                // input number.
                return n.OrderBy(n => n.Key).Select(n => (int)n.Value).ToList();
            }

            return n.Select(n => (int)n.Value).ToList();
        }
    }
}
