/*
 * One measured energy level paired with the time it was measured.
 */
using System;

namespace QuataNia.Model
{
    public class EnergyLevelRecord
    {
        public int EnergyLevel { get; set; }
        public DateTime Time { get; set; }
    }
}
