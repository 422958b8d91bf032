using UnityEngine;
using UnityEngine.SceneManagement;

using BeastBreaker.States.Components;
using BeastBreaker.States;

using BeastBreaker.Data;
using BeastBreaker.Beasts;
using Vo.Serialization;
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
