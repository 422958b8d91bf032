/*
 * Fills a UI block with an element's display name, icon sprite and banner sprite.
 */
using BeastBreaker.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BeastBreaker.Beasts
{
    public class BeastElementView : MonoBehaviour
    {
        public TMP_Text nameField;
        public Image icon;
        public Image banner;

        public void SetElement(BeastElement element)
        {
            nameField.text = element.displayName;
            icon.sprite = element.icon;
            banner.sprite = element.banner;
        }
    }
}
