/*
 * Carries the tracked stat records of a battle.
 */
using UnityEngine;

namespace BeastBreaker.Shared
{
    public class BattleData
    {
        public StatTracking.StatData[] stats;
    }
}
