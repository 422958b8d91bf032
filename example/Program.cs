// Does Unity's part for BeastBreaker's scripts: builds the fight scene's objects, wires their fields,
// sends Awake / OnEnable / Update, delivers clicks, pointer events and taps, and makes the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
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
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Sets the active scene first; the restart click at the end is expected, as in the tests, to load
// this name again, and no sceneLoaded handler exists yet to print this load.
SceneManager.LoadScene("BeastFight");

// The beast's stats and its panel.
var identity = new BeastIdentity { baseStr = 4, baseDef = 3, baseAgg = 2, strPerLevel = 1.5f, defPerLevel = 0.5f, aggPerLevel = 0.25f };
// The tests expect level 3, strength 8, defense 4 and aggro 2: each base plus its growth × 3,
// floored, e.g. strength 4 + 1.5 × 3 = 8.5 → 8.
var stats = new BeastStats(identity, 3);
stats.modifiers.Add(new BeastModifier { type = BeastModifier.Type.StrongVsCondition, conditionType = BeastConditionType.Anger });
stats.modifiers.Add(new BeastModifier { type = BeastModifier.Type.WeakVsCondition, conditionType = BeastConditionType.Slow });
// There is no scene or inspector here, so every field the panel writes to is wired by hand.
var panel = New<BeastStatsView>();
panel.nameField = New<TMP_Text>();
panel.elementView = New<BeastElementView>();
panel.elementView.nameField = New<TMP_Text>();
panel.elementView.icon = New<Image>();
panel.elementView.banner = New<Image>();
panel.levelView = Counter();
panel.aggView = Counter();
panel.strView = Counter();
panel.defView = Counter();
var modifierPrefab = new GameObject("Modifier");
// The view and its text share one object, so the stub's Instantiate points each clone's textField
// at that clone's own TMP_Text.
modifierPrefab.AddComponent<BeastModifierView>().textField = modifierPrefab.AddComponent<TMP_Text>();
panel.modifierPool = Pool(modifierPrefab);
panel.unknownElement = Element("Unknown");
// False starts the panel hidden: the tests expect only the name shown, the element as
// unknownElement, and "???" everywhere else.
panel.SetBeastStats("Gorehorn", stats, Element("Fire"), false);
ShowPanel("hidden");
panel.RevealStats();
ShowPanel("RevealStats");
panel.RevealModifier(0);
ShowPanel("RevealModifier(0)");
panel.RevealAll();
ShowPanel("RevealAll");

// The choice dialog.
var dialog = New<ChoiceViewController>();
dialog.titleLabel = New<TMP_Text>();
var choicePrefab = new GameObject("Choice");
var choiceView = choicePrefab.AddComponent<ChoiceView>();
choiceView.text = choicePrefab.AddComponent<TMP_Text>();
choiceView.button = choicePrefab.AddComponent<Button>();
dialog.choicePool = Pool(choicePrefab);
string picked = "none";
// The third choice, passed false, is expected to get a button that is not interactable; the task
// stays incomplete until a click.
var choosing = dialog.ResolveChoices("The beast stirs", new[]
{
    new Choice("Attack", () => picked = "Attack"),
    new Choice("Hide", () => picked = "Hide"),
    new Choice("Use a crystal", () => picked = "Use a crystal", false),
});
// GetAll lists active instances in creation order, so views[0] is Attack.
var views = dialog.choicePool.GetAll<ChoiceView>();
Console.WriteLine($"Choice dialog, choices: {dialog.titleLabel.text}: " + string.Join(", ", views.Select(v => $"{v.text.text} (clickable {v.button.interactable})")));
views[0].OnClick();
await choosing;
Console.WriteLine($"Choice dialog, clicked the first: callback ran for {picked}, task completed {choosing.IsCompletedSuccessfully}, dialog shown {dialog.gameObject.activeSelf}");

// The tap-to-dismiss popup.
var popup = New<Popup>();
popup.textField = popup.gameObject.AddComponent<TextMeshPro>();
var popupPanel = new GameObject("PopupPanel");
popup.gameObjects = new List<GameObject> { popupPanel };
// The stub's AddComponent runs no callbacks, so Awake is sent by hand; the tests expect it to set
// Popup.I and hide the panel.
popup.gameObject.SendMessage("Awake");
Console.WriteLine($"Popup, after Awake: Popup.I set {Popup.I == popup}, shown {popupPanel.activeSelf}");
popup.ShowPopup("The beast has spotted you!");
Console.WriteLine($"Popup, after ShowPopup: \"{popup.textField.text}\", shown {popupPanel.activeSelf}");
popup.gameObject.SendMessage("Update");
Console.WriteLine($"Popup, after an Update with no tap: shown {popupPanel.activeSelf}");
// PressFor holds the left button down only during this one Update, and it releases the button even
// if Update throws.
Input.PressFor(new Vector3(640, 360, 0), () => popup.gameObject.SendMessage("Update"));
Console.WriteLine($"Popup, after an Update with a tap: shown {popupPanel.activeSelf}");

// The hover popup.
var canvas = New<Transform>();
canvas.position = new Vector3(100, 100, 0);
var point = New<Transform>();
point.position = new Vector3(300, 200, 0);
var hoverObject = new GameObject("HoverPopup");
// In the stub this replaces the default Transform, so the popup's transform is this rect.
var hoverRect = hoverObject.AddComponent<RectTransform>();
hoverRect.parent = canvas;
hoverRect.rect = new Rect { width = 80, height = 40 };
var hover = hoverObject.AddComponent<HoverPopup>();
hover.attachDirection = HoverPopup.AttachDirection.RightSide;
// Relative to the canvas the point is (300, 200) − (100, 100) = (200, 100); RightSide moves x left
// by half the 80 width, giving (160, 100).
hover.AttachTo(point);
hover.OnPointerEnter(new PointerEventData());
Console.WriteLine($"Hover popup, attached RightSide and summoned: at {hoverRect.anchoredPosition}");
// The popup is still hovered, so the next Update follows: (300, 150), less 40 on x, gives (260,
// 150).
point.position = new Vector3(400, 250, 0);
hoverObject.SendMessage("Update");
Console.WriteLine($"Hover popup, point moved, Update: at {hoverRect.anchoredPosition}");
// Pointer exit ends the only summon, so the next Update destroys the popup; the stub's == then
// reports it as null.
hover.OnPointerExit(new PointerEventData());
hoverObject.SendMessage("Update");
Console.WriteLine($"Hover popup, dismissed, Update: destroyed {hover == null}");

// The shader camera.
Screen.width = 1280;
Screen.height = 720;
var mainCamera = New<Camera>();
var shaderCamObject = new GameObject("ShaderCam");
shaderCamObject.transform.parent = mainCamera.transform;
shaderCamObject.AddComponent<Camera>();
shaderCamObject.AddComponent<ShaderCam>();
shaderCamObject.SendMessage("Awake");
var surface = New<Renderer>();
// OnEnable is sent by hand; the tests expect it to put ShaderCam.I's render texture in the
// property block as "RenderTex".
surface.gameObject.AddComponent<ShaderCamMaterial>();
surface.gameObject.SendMessage("OnEnable");
var texture = ShaderCam.I.renderTex;
Console.WriteLine($"Shader camera, render texture {texture.width}x{texture.height}, depth {texture.depth}; renderer's RenderTex is it: {surface.propertyBlock.GetTexture("RenderTex") == texture}");
mainCamera.fieldOfView = 45;
shaderCamObject.SendMessage("Update");
Console.WriteLine($"Shader camera, parent field of view 45, Update: shader camera's {ShaderCam.I.cam.fieldOfView}");

// The fight's stats, handed on in BattleData.
var tracker = new StatTracker<BattleStatId>();
// 12 turns at 0.01 each give 0.12, printed as 12%; 2 cores at 0.1 each give 20%.
tracker.RegisterStat(BattleStatId.TurnsPlayed, "Turns played", 0.01f);
tracker.RegisterStat(BattleStatId.CoresDestroyed, "Cores destroyed", 0.1f);
// This stat has its own function, and CalculatePercentage returns its result: min(5, 3) × 0.05 =
// 0.15, or 15%.
tracker.RegisterStat(BattleStatId.PickupsCollected, "Pickups collected", 0, true, stat => Math.Min(stat.amount, 3) * 0.05f);
tracker.ModifyStat(BattleStatId.TurnsPlayed, 12);
tracker.ModifyStat(BattleStatId.CoresDestroyed, 2);
tracker.ModifyStat(BattleStatId.PickupsCollected, 5);
var battle = new BattleData { stats = tracker.allStats.ToArray() };
foreach (var stat in battle.stats)
{
    Console.WriteLine($"Stat, {stat.name}: {stat.amount}, {stat.CalculatePercentage():P0}, renown {stat.CalculateRenown(250)} of 250");
}

// The fight-over screen.
var fightOver = New<FightOverViewController>();
fightOver.endText = New<TMP_Text>();
fightOver.restartButton = New<Button>();
fightOver.gameObject.SendMessage("Awake");
fightOver.EndFight(EndCondition.BeastDefeated);
Console.WriteLine($"Fight over, EndFight(BeastDefeated): shown {fightOver.gameObject.activeSelf}, \"{fightOver.endText.text}\"");
// The stub's LoadScene raises this event at once, so the restart line prints before the program
// ends.
SceneManager.sceneLoaded += scene => Console.WriteLine($"Fight over, restart clicked: scene {scene.name} loaded again");
fightOver.restartButton.onClick.Invoke();

static T New<T>() where T : Component, new()
{
    return new GameObject(typeof(T).Name).AddComponent<T>();
}

static ResourceView Counter()
{
    var view = New<ResourceView>();
    view.textField = view.gameObject.AddComponent<TMP_Text>();
    return view;
}

// No clone is made yet: the pool instantiates the prefab only when Spawn finds no inactive
// instance.
static PrefabPool Pool(GameObject prefab)
{
    var pool = New<PrefabPool>();
    pool.prefab = prefab;
    return pool;
}

static BeastElement Element(string name)
{
    return new BeastElement { displayName = name, icon = new Sprite { name = name + " icon" }, banner = new Sprite { name = name + " banner" } };
}

// This is not static because it reads the top-level panel; GetAll skips despawned modifier views.
void ShowPanel(string step)
{
    var element = panel.elementView;
    var modifiers = panel.modifierPool.GetAll<BeastModifierView>().Select(m => m.textField.text);
    Console.WriteLine($"Stats panel, {step}: {panel.nameField.text}, {element.nameField.text} ({element.icon.sprite.name}, {element.banner.sprite.name}), level {panel.levelView.textField.text}, aggro {panel.aggView.textField.text}, strength {panel.strView.textField.text}, defense {panel.defView.textField.text}, modifiers [{string.Join(", ", modifiers)}]");
}
