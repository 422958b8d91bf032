/*
 * Keeps a UI popup pinned next to a scene transform and removes it once nothing still asks for it.
 * Callers and pointer enter/exit events add and remove requests through a shared counter. Each
 * frame the popup either destroys itself when the counter is zero or below, or moves to follow its
 * attach point.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BeastBreaker.Resources;
using BeastBreaker;

namespace BeastBreaker.UI
{
    public class HoverPopup : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public enum AttachDirection
        {
            Center,
            LeftSide,
            RightSide,
            TopSide,
            BottomSide
        }

        public AttachDirection attachDirection;
        public Transform attachPoint { get; private set; }

        /// <summary>
        /// Counts open requests and is never clamped. Two summons and one dismiss leave 1, so the
        /// popup stays.
        /// </summary>
        private int summonRequests = 0;

        public void AttachTo(Transform attachPoint)
        {
            this.attachPoint = attachPoint;

            UpdateAttachment();
        }

        void Update()
        {
            // The counter starts at 0, so a popup must be summoned before its first Update runs,
            // or it is destroyed at once.
            if (summonRequests <= 0)
            {
                Destroy(gameObject);
                return;
            }

            UpdateAttachment();
        }

        /// <summary>
        /// Needs attachPoint to have been set through AttachTo. With LeftSide and a width of 200,
        /// the popup is shifted +100 on x from the attach point. Center adds no offset.
        /// </summary>
        private void UpdateAttachment()
        {
            RectTransform r = GetComponent<RectTransform>();
            Vector3 offset = Vector2.zero;

            switch (attachDirection)
            {
                case AttachDirection.LeftSide:
                    offset = Vector2.right * r.rect.width * 0.5f;
                    break;

                case AttachDirection.RightSide:
                    offset = -Vector2.right * r.rect.width * 0.5f;
                    break;

                case AttachDirection.TopSide:
                    offset = -Vector2.up * r.rect.height * 0.5f;
                    break;

                case AttachDirection.BottomSide:
                    offset = Vector2.up * r.rect.height * 0.5f;
                    break;
            }

            // The attach point's world position is converted into the parent's local space,
            // because anchoredPosition is relative to the parent.
            r.anchoredPosition = transform.parent.InverseTransformPoint(attachPoint.position) + offset;
        }

        public void Summon()
        {
            summonRequests++;
        }

        public void Dismiss()
        {
            summonRequests--;
        }

        public void OnPointerEnter(PointerEventData pointerData)
        {
            Summon();
        }

        public void OnPointerExit(PointerEventData pointerData)
        {
            Dismiss();
        }
    }

}
