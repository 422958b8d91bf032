using UnityEngine;

namespace Vo
{
    public class VoInput
    {
        // This frame's tap, at its screen position, or null when there is none.
        public Vector2? GetTap()
        {
            // Only the left button counts; the position's z is dropped.
            if (!Input.GetMouseButtonDown(0)) return null;
            return Input.mousePosition;
        }
    }
}
