/*
 * Shows one selectable option as a labeled button and passes it back through onClick when it is
 * pressed. Choice is an immutable record of a label, an enabled flag and a callback.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BeastBreaker.Shared
{
    public class ChoiceView : MonoBehaviour
    {
        public Action<Choice> onClick;

        public TMP_Text text;
        public Button button;

        Choice choice;

        public void ShowChoice(Choice choice)
        {
            this.choice = choice;

            text.text = choice.text;
            // A disabled choice still appears but cannot be pressed.
            button.interactable = choice.enabled;
        }

        public void OnClick()
        {
            // Passes back the most recent choice set by ShowChoice. This does nothing if no
            // listener is attached.
            onClick?.Invoke(choice);
        }
    }

    public class Choice
    {
        public readonly string text;
        public readonly bool enabled;
        public readonly Action callback;

        public Choice(string text, Action callback, bool enabled = true)
        {
            this.text = text;
            this.callback = callback;
            this.enabled = enabled;
        }
    }

}
