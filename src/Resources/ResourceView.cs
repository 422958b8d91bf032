/*
 * Shows a Resource's amount as text, or "???" while hidden; the stats panel's four counters are of
 * this type.
 */
using TMPro;
using UnityEngine;

namespace BeastBreaker.Resources
{
    public class ResourceView : MonoBehaviour
    {
        public TMP_Text textField;

        public void SetResource(Resource resource)
        {
            textField.text = resource.amount.ToString();
        }

        public void DisplayUnknown()
        {
            textField.text = "???";
        }
    }
}
