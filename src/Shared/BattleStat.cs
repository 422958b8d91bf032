/*
 * IDs for the stats that are counted during a battle.
 */
using BeastBreaker.Shared;
using UnityEngine;

namespace BeastBreaker.Shared.StatTracking
{
    public enum BattleStatId
    {
        TurnsPlayed,
        CoresDestroyed,
        ConditionsTriggered,
        PickupsCollected
    }
}
