/*
 * Plain data for one beast element: a display name plus the icon and banner sprites shown for it.
 */
using UnityEngine;

namespace BeastBreaker.Data
{
    public class BeastElement
    {
        public string displayName;
        public Sprite icon;
        public Sprite banner;
    }
}
