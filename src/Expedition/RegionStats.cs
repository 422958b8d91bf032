/*
 * Holds the state of one expedition region: resource counters, how the fight will open, the
 * essence and its strength, consumable slots and beast buffs. Two actions let listeners hear when
 * items or buffs change.
 */
using BeastBreaker.Data;
using BeastBreaker.Resources;
using BeastBreaker.Shared;
using BeastBreaker.Shared.StatTracking;
using System;
using UnityEngine;

namespace BeastBreaker.Expedition
{
    public class RegionStats
    {
        public enum AttackType
        {
            Neutral,
            Stealth,
            Surprised
        }

        public enum BeastBuffType
        {
            None,
            Strength,
            Defense,
            Aggro,
            Speed,
            Level
        }

        /// <summary>
        /// Tracks one buff's kind and whether it has been activated and discovered.
        /// </summary>
        public class BeastBuff
        {
            public BeastBuffType type;
            public bool wasActivated;
            public bool wasDiscovered;
        }

        public Resource materials { get; set; }
        public Resource gear { get; set; }
        public Resource recon { get; set; }
        public Resource crystals { get; set; }
        public Resource turns { get; set; }

        public AttackType attackType { get; set; }

        public EssenceType essence { get; set; }
        public int essenceStrength { get; set; }

        public ConsumableData[] consumables { get; set; }

        public BeastBuff[] beastBuffs { get; set; }

        /// <summary>
        /// These are plain delegate fields. Nothing here invokes them, so whatever changes items or
        /// buffs must call them.
        /// </summary>
        public Action onUpdateItems;
        public Action onUpdateBuffs;

        public RegionStats()
        {
            materials = new Resource(0, -1, false);
            gear = new Resource(0, -1, false);
            recon = new Resource(0, -1, false);
            crystals = new Resource(0, -1, false);
            turns = new Resource(0, -1, false);
            // Three empty consumable slots are made here. beastBuffs is left null, attackType
            // defaults to Neutral and essence to None.
            consumables = new ConsumableData[3];
        }
    }
}
