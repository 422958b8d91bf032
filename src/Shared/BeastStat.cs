/*
 * Names the three beast stats and the kinds of essence.
 */
using BeastBreaker.Shared.StatTracking;

namespace BeastBreaker.Shared
{
    public enum BeastStat
    {
        Strength,
        Defense,
        Aggro,
    }

    public enum EssenceType
    {
        None,
        Explosive,
        Poison,
        Acid
    }
}
