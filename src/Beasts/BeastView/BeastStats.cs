/*
 * Holds a beast's level, strength, defense and aggro as Resource values, plus a list of modifiers.
 * The values are given either directly or worked out from an identity's base values and per-level
 * growth.
 */
using BeastBreaker.Beasts.Conditions;
using BeastBreaker.Data;
using BeastBreaker.Resources;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace BeastBreaker.Beasts
{
    public class BeastStats
    {
        public Resource level { get; private set; }
        public Resource strength { get; private set; }
        public Resource defense { get; private set; }
        public Resource aggro { get; private set; }
        /// <summary>
        /// Starts empty in both constructors and can be swapped out whole because the setter is
        /// public.
        /// </summary>
        public List<BeastModifier> modifiers { get; set; }

        public BeastStats(int level, int strength, int defense, int aggro)
        {
            this.level = new Resource(level, -1, false);
            this.strength = new Resource(strength, -1, false);
            this.defense = new Resource(defense, -1, false);
            this.aggro = new Resource(aggro, -1, false);
            modifiers = new List<BeastModifier>();
        }

        public BeastStats(BeastIdentity beastIdentity, int level){
            
            // Growth is floored before it is added. For example, baseStr 5, strPerLevel 1.5 and
            // level 3 give 5 + floor(4.5) = 9.
            int strength = beastIdentity.baseStr + (int)Mathf.Floor(beastIdentity.strPerLevel * level);
            int defense = beastIdentity.baseDef + (int)Mathf.Floor(beastIdentity.defPerLevel * level);
            int aggro = beastIdentity.baseAgg + (int)Mathf.Floor(beastIdentity.aggPerLevel * level);

            this.level = new Resource(level, -1, false);
            this.strength = new Resource(strength, -1, false);
            this.defense = new Resource(defense, -1, false);
            this.aggro = new Resource(aggro, -1, false);
            modifiers = new List<BeastModifier>();
        }
    }

    /// <summary>
    /// Pairs a strong/weak kind with the condition type it applies to.
    /// </summary>
    public class BeastModifier
    {
        public enum Type
        {
            None,
            StrongVsCondition,
            WeakVsCondition,
        }

        public Type type;
        public BeastConditionType conditionType;
    }
}
