/*
 * Shows the end-of-fight panel with a message picked from an end condition, or with any text the
 * caller gives, and reloads the current scene to restart. The panel starts hidden, and either
 * EndFight overload makes it visible.
 */
using BeastBreaker.Effects;
using BeastBreaker.Resources;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BeastBreaker.UI
{
    public class FightOverViewController : MonoBehaviour
    {
        public TMP_Text endText;
        public Button restartButton;

        private void Awake()
        {
            // The restart button is wired in Awake, so it works once the object has been awake,
            // even while the panel is hidden.
            restartButton.onClick.AddListener(RestartFight);
        }

        private void RestartFight()
        {
            // Reloading the active scene by name rebuilds the whole fight from scratch instead of
            // resetting state by hand.
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        public void EndFight(BeastBreaker.EndCondition endCondition)
        {
            gameObject.SetActive(true);

            switch (endCondition)
            {
                case BeastBreaker.EndCondition.AvatarDied:
                    endText.text = "You've been knocked out. You lose.";
                    break;
                case BeastBreaker.EndCondition.BeastFlee:
                    endText.text = "The beast has RAMPAGED!. You lose.";
                    break;
                case BeastBreaker.EndCondition.BeastDefeated:
                    endText.text = "You win!";
                    break;
                // None, PlayerQuit and any other value fall through to a placeholder message.
                default:
                    endText.text = "????";
                    break;
            }
        }

        public void EndFight(string showText)
        {
            gameObject.SetActive(true);

            endText.text = showText;
        }
    }

}
