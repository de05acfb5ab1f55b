/*
 * Sets up the first mission's tutorial on the world object as three parallel lists, one entry per
 * step. Each entry holds the thing to reach, the HUD control to point at (or null) and a
 * localisation key for the hint. The coin comes first, then every target in WorldManager order.
 * The skip button is added to the fight UI hidden, and the tutorial keeps a reference to it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first mission's tutorial: a coin to fly through, then the targets; a hidden skip button.
/// </summary>
public static class TutorialBuild
{
    public static Tutorial01Contoller Build(GameObject world, FightUIController ui)
    {
        var tutorial = world.AddComponent<Tutorial01Contoller>();

        // The coin hangs at (0, 40, 70). Its 8-unit trigger box registers a fly-through without a
        // collision, and it pays out as money.
        var coin = new GameObject("TutorialCoin");
        coin.layer = 2;
        coin.transform.position = new Vector3(0, 40, 70);
        var box = coin.AddComponent<BoxCollider>();
        box.size = new Vector3(8, 8, 8);
        box.isTrigger = true;
        coin.AddComponent<CollectableItem>().Type = CollectableItem.CollectableItemType.Money;
        // The coin step points at no HUD control, so its hint target is null.
        Add(tutorial, coin, null, "tutor_fight_1");

        var targets = world.GetComponent<WorldManager>().targets;
        for (int i = 0; i < targets.Count; i++)
        {
            // Target 0 pairs with the fire button and hint tutor_fight_2. Every later target pairs
            // with the other-weapon button and tutor_fight_3.
            Add(tutorial, targets[i], i == 0 ? ui.fireButton : ui.otherWeaponButton, i == 0 ? "tutor_fight_2" : "tutor_fight_3");
        }

        var skip = FightHud.Node(ui.transform, "SkipTutorialButton", new Vector2(1180, 660), new Vector2(160, 60));
        skip.AddComponent<Image>();
        FightHud.Tap(skip, ui.SkipTutorial);
        FightHud.Label(skip.transform, "SkipTutorialText", Localizator.s("tutor_skip"), Vector2.zero);
        skip.SetActive(false);
        tutorial.skipButton = skip;
        return tutorial;
    }

    /// <summary>
    /// All three lists grow together here, so index i in each of them always describes the same
    /// step.
    /// </summary>
    static void Add(Tutorial01Contoller tutorial, GameObject item, GameObject control, string hint)
    {
        tutorial.tutorialList.Add(item);
        tutorial.hintTargets.Add(control);
        tutorial.hints.Add(hint);
    }
}
