/*
 * Ways a fight can end, read by the end-of-fight panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


using BeastBreaker.Data;
using BeastBreaker.Beasts;
using BeastBreaker.Shared.StatTracking;

namespace BeastBreaker
{
    public enum EndCondition
    {
        None,
        PlayerQuit,
        AvatarDied,
        BeastFlee,
        BeastDefeated,
    }
}
