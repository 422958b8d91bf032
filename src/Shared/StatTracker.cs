/*
 * Counts named game stats keyed by an enum and turns each count into a percentage and a renown
 * score. StatTracker holds one StatData per registered id. ModifyStat adds to a stat's amount, and
 * allStats exposes every record for later scoring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BeastBreaker.Data;
using UnityEngine;

namespace BeastBreaker.Shared.StatTracking
{
    public enum TrackingStatId
    {
        BeastTraitsDiscovered,
        ResourcesCollected,
        CompanionsUsed,
    }

    public class StatData
    {
        /// <summary>
        /// A custom calculator replaces the default reward-times-amount formula.
        /// </summary>
        public delegate float PercentageCalculator(StatData statData);

        public readonly int id;
        public readonly string name;
        public readonly bool showInList;
        public int amount;
        readonly float reward;

        readonly PercentageCalculator calculator;

        public StatData(int id, string name, float reward, bool showInList = true, PercentageCalculator calculator = null)
        {
            this.id = id;
            this.name = name;
            this.reward = reward;
            this.showInList = showInList;
            this.calculator = calculator;
        }

        public float CalculatePercentage(){
            if (calculator != null)
            {
                return calculator(this);
            }
            else
            {
                // For example, reward 0.05 with amount 4 gives 0.2.
                return reward * amount;
            }
        }

        public int CalculateRenown(int baseRenown) {
            // For example, a percentage of 0.2 with baseRenown 100 gives floor(20.0) = 20.
            return Mathf.FloorToInt(CalculatePercentage() * baseRenown);
        }
    }

    public class StatTracker<T> where T : System.Enum
    {
        Dictionary<T, StatData> stats = new Dictionary<T, StatData>();

        public IEnumerable<StatData> allStats{
            get {
                return stats.Values;
            }
        }


        public void RegisterStat(T id, string name, float reward, bool showInList = true, StatData.PercentageCalculator calculator = null)
        {
            // Dictionary.Add throws on a duplicate id. The unboxing cast only succeeds for enums
            // whose underlying type is int.
            stats.Add(id, new StatData((int)(object)id, name, reward, showInList, calculator));
        }

        public void ModifyStat(T id, int amount)
        {
            var statData = GetStat(id);

            if (statData == null)
            {
                // Changes to unregistered ids are logged and dropped, not added.
                Debug.LogError(string.Format("Stat {0} is not registered!", id));
                return;
            }

            statData.amount += amount;
        }

        public StatData GetStat(T id)
        {
            StatData statData;
            // Returns null rather than throwing when the id is missing.
            if (!stats.TryGetValue(id, out statData)) return null;
            return statData;
        }
    }
}
