/*
 * Bundles the beast, essence, consumables and stat records of a fight.
 */
using BeastBreaker.Beasts;
using BeastBreaker.Shared;
using BeastBreaker.Shared.StatTracking;

namespace BeastBreaker.Data
{
    public class TrackingData
    {
        public BeastIdentity beastIdentity;
        public BeastStats beastStats;
        public EssenceType essenceType;
        /// <summary>
        /// Essence strength defaults to 1 unless it is set.
        /// </summary>
        public int essenceStrength = 1;
        public bool didPlayerStartFight;
        public ConsumableData[] consumables;
        public StatData[] stats;   
    }
}
