using System.Collections.Generic;

namespace QuataNia.Model
{
    /// <summary>
    /// Plain serialisable data for the energy chart, not stored in Realm.
    /// </summary>
    public class EnergyLevelInfo
    {
        /// <summary>
        /// Low Energy threshold 'critical' level.
        /// Below this level, item displays alert marker instead of battery level.
        /// </summary>
        public int CriticalLevel { get; set; }

        /// <summary>
        /// Measured energy level records for display on chart.
        /// </summary>
        public List<EnergyLevelRecord> Records { get; set; }

        /// <summary>
        /// Suggested status levels. Values here indicates different color of chart line.
        /// If list is empty, chart color depends only on whether energy level is bigger or lower than critical threshold.
        /// </summary>
        public List<int> Levels { get; set; }
    }
}
