/*
 * Writes a beast modifier as a short text label, or as a placeholder while it is still hidden.
 */
using BeastBreaker.Beasts.Conditions;
using TMPro;
using UnityEngine;

namespace BeastBreaker.Beasts
{
    public class BeastModifierView : MonoBehaviour
    {
        public TMP_Text textField;

        public void SetModifier(BeastModifier modifier)
        {
            switch (modifier.type)
            {
                case BeastModifier.Type.StrongVsCondition:
                    textField.text = string.Format("Strong vs {0}", modifier.conditionType);
                    break;

                case BeastModifier.Type.WeakVsCondition:
                    textField.text = string.Format("Weak vs {0}", modifier.conditionType);
                    break;

                // Type.None and any value not listed show "error" instead of a label.
                default:
                    textField.text = "error";
                    break;
            }
        }

        /// <summary>
        /// Used for modifiers that have not been revealed yet.
        /// </summary>
        public void DisplayUnknown()
        {
            textField.text = "???";
        }
    }
}
