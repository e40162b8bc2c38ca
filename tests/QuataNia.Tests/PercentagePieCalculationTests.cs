/*
 * Checks the pie-chart percentage helpers on small worked inputs: list rounding must make whole
 * shares total one hundred, while the two- and three-slice calculations keep plain truncated
 * shares.
 */
using System.Collections.Generic;
using QuataNia.Common;
using Xunit;

namespace QuataNia.Tests
{
    public class PercentagePieCalculationTests
    {
        [Fact]
        public void RoundNumberListTopsUpTruncatedSharesToOneHundred()
        {
            // Each of three equal counts truncates to 33, which totals 99, so the expected list
            // gives the missing point to the first entry; with 1 and 5 the shares 16 and 83 become
            // 17 and 83.
            Assert.Equal(new List<int> { 34, 33, 33 }, PercentagePieCalculation.RoundNumberList(new List<int> { 1, 1, 1 }));
            Assert.Equal(new List<int> { 17, 83 }, PercentagePieCalculation.RoundNumberList(new List<int> { 1, 5 }));
        }

        [Fact]
        public void RoundNumberListLeavesAllZeroCountsAtZero()
        {
            Assert.Equal(new List<int> { 0, 0 }, PercentagePieCalculation.RoundNumberList(new List<int> { 0, 0 }));
        }

        [Fact]
        public void PieSlicesOfTwoValuesAreTruncatedPercentages()
        {
            // One third and two thirds truncate to 33 and 66, and here the total is left at 99.
            Assert.Equal((33, 66), new PercentagePieCalculation(1, 2).CalculateForTwoPercentageValue());
            Assert.Equal((0, 0, 0), new PercentagePieCalculation(0, 0, 0).CalculateForThreePercentageValue());
        }
    }
}
