// Stand-in for Unity's TextMeshPro: a text that holds what it shows.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Addable here, unlike TextMeshPro's abstract TMP_Text.
    /// </summary>
    public class TMP_Text : MonoBehaviour
    {
        public string text;
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
