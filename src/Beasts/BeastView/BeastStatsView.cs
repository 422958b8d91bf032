/*
 * Shows a beast's name, element, stats and modifiers, either all at once or hidden first and
 * revealed piece by piece. SetBeastStats stores the stats and element and spawns one placeholder
 * modifier view for each modifier. The Reveal methods later fill in the same views by index, so
 * SetBeastStats must run before any of them.
 */
using BeastBreaker.Data;
using BeastBreaker.Resources;
using TMPro;
using UnityEngine;
using BeastBreaker.Beasts.Conditions;

namespace BeastBreaker.Beasts
{
    public class BeastStatsView : MonoBehaviour
    {
        public TMP_Text nameField;
        public BeastElementView elementView;
        public ResourceView levelView;
        public ResourceView aggView;
        public ResourceView strView;
        public ResourceView defView;
        public PrefabPool modifierPool;

        public BeastStats stats { get; private set; }
        public BeastElement element { get; private set; }

        public BeastElement unknownElement;

        public void SetBeastStats(string displayName, BeastStats stats, BeastElement element, bool revealAll = true)
        {
            this.stats = stats;
            this.element = element;
            nameField.text = displayName;

            // The pool is optional. Without it, modifiers are never shown.
            if (modifierPool != null)
            {
                modifierPool.DespawnAll();
                foreach (var modifier in stats.modifiers)
                {
                    // One placeholder is spawned per modifier, so view i lines up with
                    // stats.modifiers[i] for the later reveals.
                    modifierPool.Spawn<BeastModifierView>().DisplayUnknown();
                }
            }

            if (revealAll)
            {
                RevealAll();
            }
            else
            {
                // Hidden mode shows the unknownElement asset and placeholders for all four stats.
                elementView.SetElement(unknownElement);
                levelView.DisplayUnknown();
                aggView.DisplayUnknown();
                strView.DisplayUnknown();
                defView.DisplayUnknown();
            }
        }

        public void RevealAll()
        {
            RevealElement();
            RevealStats();
            if (modifierPool != null)
            {
                // Relies on the pool's views matching stats.modifiers one-to-one, in the order
                // SetBeastStats spawned them.
                var views = modifierPool.GetAll<BeastModifierView>();
                for (int i = 0; i < stats.modifiers.Count; i++)
                {
                    views[i].SetModifier(stats.modifiers[i]);
                }
            }
        }

        public void RevealElement()
        {
            elementView.SetElement(element);
        }

        public void RevealStats()
        {
            levelView.SetResource(stats.level);
            aggView.SetResource(stats.aggro);
            strView.SetResource(stats.strength);
            defView.SetResource(stats.defense);
        }
        
        /// <summary>
        /// Uses the same index in the pool's views and in stats.modifiers, so index must be below
        /// the modifier count.
        /// </summary>
        public void RevealModifier(int index)
        {
            var modifierView = modifierPool.GetAll<BeastModifierView>()[index];
            modifierView.SetModifier(stats.modifiers[index]);
        }
    }
}
