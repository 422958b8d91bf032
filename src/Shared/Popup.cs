/*
 * Singleton text popup that shows a message by turning on a set of objects and hides them again on
 * the next tap.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace BeastBreaker.UI
{
    public class Popup : VoSingleton<Popup>
    {
        public List<GameObject> gameObjects;
        public int touchLayer = 4000;

        public TextMeshPro textField;

        bool active = false;

        public override void Awake()
        {
            base.Awake();
            // Hidden on Awake, so the popup's objects start turned off.
            Hide();
        }

        public void ShowPopup(string text)
        {
            textField.text = text;

            foreach (var item in gameObjects)
            {
                item.SetActive(true);
            }

            active = true;
        }

        void Hide()
        {
            active = false;

            foreach (var item in gameObjects)
            {
                item.SetActive(false);
            }
        }

        void Update()
        {
            if (!active) return;

            // Any tap closes the popup, wherever it lands.
            var tap = SingletonManager<Vo.VoInput>.I.GetTap();
            if (tap != null)
            {
                Hide();
            }
        }
    }
}
