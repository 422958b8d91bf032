using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BeastBreaker;
using BeastBreaker.Beasts;
using BeastBreaker.Beasts.Conditions;
using BeastBreaker.Data;
using BeastBreaker.Effects;
using BeastBreaker.Resources;
using BeastBreaker.Shared;
using BeastBreaker.Shared.StatTracking;
using BeastBreaker.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Side = BeastBreaker.UI.HoverPopup.AttachDirection;

// One class, so that these run one at a time: the scripts share static state.
public class BeastBreakerTests
{
    /// <summary>
    /// Each component gets its own GameObject, named after T, with a default Transform.
    /// </summary>
    static T New<T>() where T : Component, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    /// <summary>
    /// wire fills the prefab; Instantiate's remapping then points each spawned copy's fields at
    /// that copy's own components.
    /// </summary>
    static PrefabPool Pool<T>(Action<T, GameObject> wire) where T : Component, new()
    {
        var prefab = new GameObject("Prefab");
        wire(prefab.AddComponent<T>(), prefab);
        var pool = New<PrefabPool>();
        pool.prefab = prefab;
        return pool;
    }

    // The fight-over screen
    [Theory]
    [InlineData(EndCondition.AvatarDied, "You've been knocked out. You lose.")]
    [InlineData(EndCondition.BeastFlee, "The beast has RAMPAGED!. You lose.")]
    [InlineData(EndCondition.BeastDefeated, "You win!")]
    [InlineData(EndCondition.None, "????")]
    [InlineData(EndCondition.PlayerQuit, "????")]
    public void FightOverShowsTheEndCondition(EndCondition condition, string text)
    {
        var screen = FightOver();
        // EndFight is expected to show the screen that FightOver left inactive, with one fixed
        // text per condition; None and PlayerQuit both get "????".
        screen.EndFight(condition);
        Assert.True(screen.gameObject.activeSelf);
        Assert.Equal(text, screen.endText.text);
    }

    [Fact]
    public void FightOverShowsAnyTextAndRestartLoadsTheSceneAgain()
    {
        var screen = FightOver();
        screen.EndFight("Out of turns");
        Assert.Equal("Out of turns", screen.endText.text);
        // This makes BeastFight the active scene before the handler exists, so only the restart's
        // load is recorded; the stub raises sceneLoaded at once, so no waiting is needed.
        SceneManager.LoadScene("BeastFight");
        string loaded = null;
        SceneManager.sceneLoaded += scene => loaded = scene.name;
        screen.restartButton.onClick.Invoke();
        Assert.Equal("BeastFight", loaded);
    }

    static FightOverViewController FightOver()
    {
        var screen = New<FightOverViewController>();
        screen.endText = New<TMP_Text>();
        screen.restartButton = New<Button>();
        screen.gameObject.SendMessage("Awake");
        // The screen is hidden after Awake, so the activeSelf check after EndFight shows that
        // EndFight displayed it.
        screen.gameObject.SetActive(false);
        return screen;
    }

    // The hover popup
    [Theory]
    [InlineData(Side.Center, 200, 100)]
    [InlineData(Side.LeftSide, 240, 100)]
    [InlineData(Side.RightSide, 160, 100)]
    [InlineData(Side.TopSide, 200, 80)]
    [InlineData(Side.BottomSide, 200, 120)]
    public void HoverPopupAttachesBySide(Side direction, float x, float y)
    {
        // (300, 200) less the parent's (100, 100) is (200, 100) for Center; each side shifts that
        // by half the 80 × 40 rect, e.g. RightSide x 160, TopSide y 80.
        var hover = Hover(direction, new Vector3(300, 200, 0));
        Assert.Equal(new Vector2(x, y), hover.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void HoverPopupFollowsWhileSummonedAndGoesWithTheLastDismiss()
    {
        var hover = Hover(Side.Center, new Vector3(300, 200, 0));
        // Summon and pointer enter are two summons; one Dismiss leaves one, so Update still
        // follows: (500, 300) − (100, 100) = (400, 200).
        hover.Summon();
        hover.OnPointerEnter(null);
        hover.Dismiss();
        hover.attachPoint.position = new Vector3(500, 300, 0);
        hover.gameObject.SendMessage("Update");
        Assert.Equal(new Vector2(400, 200), hover.GetComponent<RectTransform>().anchoredPosition);
        // Exit drops the last summon, so by the next Update the popup is destroyed.
        hover.OnPointerExit(null);
        hover.gameObject.SendMessage("Update");
        // The stub's == counts a destroyed object as null, while Assert.Null would test the
        // reference itself.
        Assert.True(hover == null);
    }

    static HoverPopup Hover(Side direction, Vector3 at)
    {
        var hoverObject = new GameObject("HoverPopup");
        // Added first, the RectTransform replaces the default Transform, so its parent is the
        // space the popup is placed in.
        var rect = hoverObject.AddComponent<RectTransform>();
        rect.parent = New<Transform>();
        rect.parent.position = new Vector3(100, 100, 0);
        rect.rect = new Rect { width = 80, height = 40 };
        var hover = hoverObject.AddComponent<HoverPopup>();
        hover.attachDirection = direction;
        var point = New<Transform>();
        point.position = at;
        hover.AttachTo(point);
        return hover;
    }

    // The beast's stats panel
    [Fact]
    public void StatsPanelHidesThenRevealsEachPart()
    {
        var panel = Panel(true);
        panel.SetBeastStats("Gorehorn", Stats(), Fire(), false);
        // While hidden, unknownElement's null sprites print as "/", and every counter and modifier
        // reads "???".
        Assert.Equal("Gorehorn Unknown / ??? ??? ??? ??? [???, ???, ???]", Shown(panel));
        panel.RevealModifier(1);
        Assert.Equal("Gorehorn Unknown / ??? ??? ??? ??? [???, Weak vs Slow, ???]", Shown(panel));
        panel.RevealAll();
        // Shown's order is level, aggro, strength, defense, hence 3 2 8 4; the None modifier is
        // expected to read "error".
        Assert.Equal("Gorehorn Fire fire icon/fire banner 3 2 8 4 [Strong vs Anger, Weak vs Slow, error]", Shown(panel));
    }

    [Fact]
    public void StatsPanelWorksWithoutModifierPool()
    {
        var panel = Panel(false);
        // Without the hidden flag everything shows at once, and the panel runs with no modifier
        // pool.
        panel.SetBeastStats("Gorehorn", Stats(), Fire());
        Assert.Equal("Gorehorn Fire fire icon/fire banner 3 2 8 4 []", Shown(panel));
    }

    static BeastStatsView Panel(bool withModifierPool)
    {
        var panel = New<BeastStatsView>();
        panel.nameField = New<TMP_Text>();
        panel.elementView = New<BeastElementView>();
        panel.elementView.nameField = New<TMP_Text>();
        panel.elementView.icon = New<Image>();
        panel.elementView.banner = New<Image>();
        var counters = new ResourceView[4];
        for (int i = 0; i < counters.Length; i++)
        {
            counters[i] = New<ResourceView>();
            counters[i].textField = counters[i].gameObject.AddComponent<TMP_Text>();
        }
        panel.levelView = counters[0];
        panel.aggView = counters[1];
        panel.strView = counters[2];
        panel.defView = counters[3];
        if (withModifierPool) panel.modifierPool = Pool<BeastModifierView>((view, prefab) => view.textField = prefab.AddComponent<TMP_Text>());
        panel.unknownElement = new BeastElement { displayName = "Unknown" };
        return panel;
    }

    static BeastStats Stats()
    {
        // The asserts read these back as level 3, strength 8, defense 4 and aggro 2.
        var stats = new BeastStats(3, 8, 4, 2);
        stats.modifiers.Add(new BeastModifier { type = BeastModifier.Type.StrongVsCondition, conditionType = BeastConditionType.Anger });
        stats.modifiers.Add(new BeastModifier { type = BeastModifier.Type.WeakVsCondition, conditionType = BeastConditionType.Slow });
        stats.modifiers.Add(new BeastModifier { type = BeastModifier.Type.None });
        return stats;
    }

    static BeastElement Fire()
    {
        return new BeastElement { displayName = "Fire", icon = new Sprite { name = "fire icon" }, banner = new Sprite { name = "fire banner" } };
    }

    static string Shown(BeastStatsView panel)
    {
        var element = panel.elementView;
        // No pool prints no modifiers, and sprite?.name prints a null sprite as empty.
        var modifiers = panel.modifierPool == null ? new string[0] : panel.modifierPool.GetAll<BeastModifierView>().Select(view => view.textField.text);
        return string.Join(" ", panel.nameField.text, element.nameField.text, element.icon.sprite?.name + "/" + element.banner.sprite?.name,
            panel.levelView.textField.text, panel.aggView.textField.text, panel.strView.textField.text, panel.defView.textField.text, "[" + string.Join(", ", modifiers) + "]");
    }

    // The beast's stats from its identity
    [Fact]
    public void BeastStatsGrowWithLevelFloored()
    {
        var identity = new BeastIdentity { baseStr = 4, baseDef = 3, baseAgg = 2, strPerLevel = 1.5f, defPerLevel = 0.5f, aggPerLevel = 0.25f };
        // Each stat is base + growth × level, floored: strength 4 + 1.5 × 3 = 8.5 → 8, defense 4.5
        // → 4, aggro 2.75 → 2.
        var stats = new BeastStats(identity, 3);
        Assert.Equal(new[] { 3, 8, 4, 2 }, new[] { stats.level.amount, stats.strength.amount, stats.defense.amount, stats.aggro.amount });
    }

    // The choice dialog
    [Fact]
    public async Task ChoiceDialogRunsTheClickedChoiceAndHides()
    {
        var dialog = New<ChoiceViewController>();
        dialog.titleLabel = New<TMP_Text>();
        dialog.choicePool = Pool<ChoiceView>((view, prefab) =>
        {
            view.text = prefab.AddComponent<TMP_Text>();
            view.button = prefab.AddComponent<Button>();
        });
        // This call is left unanswered; the views below hold only the second call's two choices,
        // so these three were despawned and reused.
        var earlier = dialog.ResolveChoices("Camp", new[] { new Choice("Rest", null), new Choice("Eat", null), new Choice("Leave", null) });
        var ran = new List<string>();
        var choosing = dialog.ResolveChoices("The beast stirs", new[]
        {
            new Choice("Attack", () => ran.Add("Attack")),
            new Choice("Use a crystal", () => ran.Add("Use a crystal"), false),
        });
        var views = dialog.choicePool.GetAll<ChoiceView>();
        Assert.Equal("The beast stirs", dialog.titleLabel.text);
        Assert.Equal(new[] { "Attack True", "Use a crystal False" }, views.Select(view => view.text.text + " " + view.button.interactable));
        Assert.False(choosing.IsCompleted);
        views[0].OnClick();
        await choosing;
        Assert.Equal(new[] { "Attack" }, ran);
        Assert.False(dialog.gameObject.activeSelf);
        // The dialog is destroyed so it compares equal to null; the UnityAsync stub's waits cancel
        // once their owner does.
        Object.Destroy(dialog.gameObject);
    }

    // The tap-to-dismiss popup
    [Fact]
    public void PopupStaysUntilATap()
    {
        var popup = New<Popup>();
        popup.textField = popup.gameObject.AddComponent<TextMeshPro>();
        var shown = new GameObject("PopupPanel");
        popup.gameObjects = new List<GameObject> { shown };
        // Awake is expected to set Popup.I and keep the panel objects hidden until ShowPopup.
        popup.gameObject.SendMessage("Awake");
        Assert.Same(popup, Popup.I);
        Assert.False(shown.activeSelf);
        popup.ShowPopup("The beast has spotted you!");
        popup.gameObject.SendMessage("Update");
        Assert.Equal("The beast has spotted you!", popup.textField.text);
        Assert.True(shown.activeSelf);
        // The button is down only for this Update.
        Input.PressFor(new Vector3(10, 20, 0), () => popup.gameObject.SendMessage("Update"));
        Assert.False(shown.activeSelf);
    }

    // The shader camera
    [Fact]
    public void ShaderCamRendersToTheMaterialAndFollowsTheParentCamera()
    {
        var shaderCam = ShaderCamUnder(New<Camera>());
        var surface = New<Renderer>();
        surface.gameObject.AddComponent<ShaderCamMaterial>();
        surface.gameObject.SendMessage("OnEnable");
        var texture = shaderCam.cam.targetTexture;
        // The texture is sized to the screen at Awake with depth 24; comparing it to Screen's
        // current values keeps the test independent of their defaults.
        Assert.Equal(new[] { Screen.width, Screen.height, 24 }, new[] { texture.width, texture.height, texture.depth });
        Assert.Same(texture, surface.propertyBlock.GetTexture("RenderTex"));
        shaderCam.parentCam.fieldOfView = 45;
        shaderCam.gameObject.SendMessage("Update");
        Assert.Equal(45, shaderCam.cam.fieldOfView);
    }

    [Fact]
    public void ShaderCamMaterialWithoutShaderCamDisablesItself()
    {
        // A shader camera is woken and destroyed at once, so no live one exists and the stub's ==
        // reports the destroyed one as null; the material is then expected to disable itself.
        Object.Destroy(ShaderCamUnder(New<Camera>()).gameObject);
        var material = New<Renderer>().gameObject.AddComponent<ShaderCamMaterial>();
        material.gameObject.SendMessage("OnEnable");
        Assert.False(material.enabled);
    }

    static ShaderCam ShaderCamUnder(Camera parent)
    {
        var camObject = new GameObject("ShaderCam");
        // The object is parented before Awake; the tests read this parent back as parentCam and
        // the child's own Camera as cam.
        camObject.transform.parent = parent.transform;
        camObject.AddComponent<Camera>();
        var shaderCam = camObject.AddComponent<ShaderCam>();
        camObject.SendMessage("Awake");
        return shaderCam;
    }

    // Stat tracking
    [Fact]
    public void StatTrackerCountsAndPricesRegisteredStats()
    {
        var tracker = new StatTracker<BattleStatId>();
        tracker.RegisterStat(BattleStatId.TurnsPlayed, "Turns played", 0.1f);
        tracker.RegisterStat(BattleStatId.PickupsCollected, "Pickups collected", 5, false, stat => stat.amount * 0.25f);
        tracker.ModifyStat(BattleStatId.TurnsPlayed, 3);
        // Calls add up: 3 + 4 = 7 turns × 0.1 = 0.7, checked to 5 places because of float error;
        // renown 98 × 0.7 = 68.6 floors to 68.
        tracker.ModifyStat(BattleStatId.TurnsPlayed, 4);
        tracker.ModifyStat(BattleStatId.PickupsCollected, 3);
        var turns = tracker.GetStat(BattleStatId.TurnsPlayed);
        var pickups = tracker.GetStat(BattleStatId.PickupsCollected);
        // allStats holds the same objects GetStat returns, in registration order.
        Assert.Equal(new[] { turns, pickups }, tracker.allStats);
        Assert.Equal(0.7f, turns.CalculatePercentage(), 5);
        Assert.Equal(68, turns.CalculateRenown(98));
        // The percentage is the function's 3 × 0.25 = 0.75.
        Assert.Equal(0.75f, pickups.CalculatePercentage());
    }

    [Fact]
    public void StatTrackerLogsAndIgnoresAnUnregisteredStat()
    {
        var tracker = new StatTracker<TrackingStatId>();
        tracker.RegisterStat(TrackingStatId.ResourcesCollected, "Resources collected", 1);
        var error = Console.Error;
        var log = new StringWriter();
        // The stub's Debug.LogError writes to Console.Error, so swapping the writer captures the
        // message; it is restored before the asserts.
        Console.SetError(log);
        tracker.ModifyStat(TrackingStatId.CompanionsUsed, 2);
        Console.SetError(error);
        Assert.Equal("Stat CompanionsUsed is not registered!", log.ToString().Trim());
        // An unregistered stat is ignored, not created, and the registered one starts at 0 despite
        // the 1 passed.
        Assert.Null(tracker.GetStat(TrackingStatId.CompanionsUsed));
        Assert.Equal(0, tracker.GetStat(TrackingStatId.ResourcesCollected).amount);
    }
}
