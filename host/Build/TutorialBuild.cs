using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The first mission's tutorial: a coin to fly through, then the targets; a hidden skip button.
/// </summary>
public static class TutorialBuild
{
    public static Tutorial01Contoller Build(GameObject world, FightUIController ui)
    {
        var tutorial = world.AddComponent<Tutorial01Contoller>();

        var coin = new GameObject("TutorialCoin");
        coin.layer = 2;
        coin.transform.position = new Vector3(0, 40, 70);
        var box = coin.AddComponent<BoxCollider>();
        box.size = new Vector3(8, 8, 8);
        box.isTrigger = true;
        coin.AddComponent<CollectableItem>().Type = CollectableItem.CollectableItemType.Money;
        Add(tutorial, coin, null, "tutor_fight_1");

        var targets = world.GetComponent<WorldManager>().targets;
        for (int i = 0; i < targets.Count; i++)
        {
            Add(tutorial, targets[i], i == 0 ? ui.fireButton : ui.otherWeaponButton, i == 0 ? "tutor_fight_2" : "tutor_fight_3");
        }

        var skip = new GameObject("SkipTutorialButton", typeof(RectTransform));
        var rt = (RectTransform) skip.transform;
        rt.SetParent(ui.transform, false);
        rt.anchorMin = rt.anchorMax = Vector2.zero;
        rt.sizeDelta = new Vector2(160, 60);
        rt.anchoredPosition = new Vector2(1180, 660);
        skip.AddComponent<Image>();
        var trigger = skip.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener(data => ui.SkipTutorial());
        trigger.triggers.Add(entry);
        var label = new GameObject("SkipTutorialText", typeof(RectTransform));
        label.transform.SetParent(skip.transform, false);
        label.AddComponent<Text>().text = Localizator.s("tutor_skip");
        skip.SetActive(false);
        tutorial.skipButton = skip;
        return tutorial;
    }

    static void Add(Tutorial01Contoller tutorial, GameObject item, GameObject control, string hint)
    {
        tutorial.tutorialList.Add(item);
        tutorial.hintTargets.Add(control);
        tutorial.hints.Add(hint);
    }
}
