/*
 * Base strength, defense and aggro with per-level growth, which BeastStats turns into stats for a
 * level.
 */
namespace BeastBreaker.Data
{
    public class BeastIdentity
    {
        public int baseStr;
        public int baseDef;
        public int baseAgg;
        public float strPerLevel;
        public float defPerLevel;
        public float aggPerLevel;
    }
}
