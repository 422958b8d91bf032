/*
 * Shows a titled list of choices and waits asynchronously until one is clicked, then hides itself.
 * The click handler runs the choice's callback right away, before the awaiting code resumes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityAsync;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BeastBreaker.Shared
{
    public class ChoiceViewController : MonoBehaviour
    {
        public TMP_Text titleLabel;
        public PrefabPool choicePool;

        public async Task ResolveChoices(string titleText, IEnumerable<Choice> choices)
        {
            gameObject.SetActive(true);
            titleLabel.text = titleText;
            choicePool.DespawnAll();

            Choice chosenChoice = null;
            foreach (var choice in choices)
            {
                var view = choicePool.Spawn<ChoiceView>();
                view.ShowChoice(choice);
                // The closure writes to the local chosenChoice. The await below polls that same
                // variable.
                view.onClick = (clicked) =>
                {
                    chosenChoice = clicked;
                    chosenChoice.callback?.Invoke();
                };
            }

            // Polls each frame until a choice is set. A second click before the resume would
            // overwrite chosenChoice and run that choice's callback too.
            await Await.Until(() => chosenChoice != null).ConfigureAwait(this);
            gameObject.SetActive(false);

        }
    }
}
