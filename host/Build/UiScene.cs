/*
 * Assembles the menu scene in code. One root object carries the game, window, gift and fuel-timer
 * components. A canvas holds every window, stage, comic and popup, and each of them starts
 * inactive. Builders pass their parts back to the components that use them, so some steps depend
 * on order. The inventory must exist before the weapon stage and the gift manager take it. The
 * weapon stage must exist before the tutor looks up its buy button. Node, Label and Picture come
 * from SharedPopups.
 */
using UnityEngine;
using UnityEngine.UI;
using static SharedPopups;

/// <summary>
/// The menu scene "UI" as Unity would load it: the controller object, the canvas with the start and
/// main windows, the three stages, the comics, the gift and rate windows, the tutorial and the
/// popups. Buttons are plain objects named "...Button"; their label is a Text on the button itself.
/// </summary>
public static class UiScene
{
    /// <summary>
    /// These names give the inventory slots and the weapon rows their object names, and both arrays
    /// follow this order, so a slot and a row with the same index belong to the same weapon.
    /// </summary>
    static readonly string[] WeaponNames = { "Explosive", "RocketSimple", "RocketAuto", "Shotgun", "Bomb", "Electromagnet", "AirSupport" };
    /// <summary>
    /// Each entry becomes a row named Hangar plus the entry, such as HangarSpeed.
    /// </summary>
    static readonly string[] HangarNames = { "Speed", "Health", "Reload", "Fuel" };

    public static void Build(string name)
    {
        // The root object carries the four managers, and GameController is given the window and
        // gift managers directly.
        var root = new GameObject("GameController");
        var game = root.AddComponent<GameController>();
        var windows = root.AddComponent<WindowsManager>();
        var gifts = root.AddComponent<GiftManager>();
        var fuel = root.AddComponent<FuelTimer>();
        game.windows = windows;
        game.gifts = gifts;

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        var c = canvas.transform;

        // Start window
        var start = Node(c, "StartWindow");
        var startWindow = start.AddComponent<WindowStartController>();
        Label(start.transform, "GameTitle", Localizator.s("game_title"));
        // Label returns the Text placed on the object it makes. Buttons carry their caption on
        // themselves, so the Text's gameObject is the button.
        var playButton = Label(start.transform, "PlayButton", Localizator.s("start_play")).gameObject;
        Label(start.transform, "MoreGamesButton", Localizator.s("more_games"));

        // Main window
        var main = Node(c, "MainWindow");
        var mainWindow = main.AddComponent<WindowMainController>();
        var m = main.transform;
        // The debug text starts empty and hidden; the main window keeps it to write into.
        var debug = Label(m, "DebugText", "");
        debug.gameObject.SetActive(false);
        mainWindow.DebugText = debug;
        var hangarTab = Label(m, "HangarTabButton", Localizator.s("hangar_head"));
        var weaponTab = Label(m, "WeaponTabButton", Localizator.s("weapon_head"));
        Label(m, "MissionTabButton", Localizator.s("mission_head"));
        // GameController keeps the hangar and weapon tab texts under its own field names.
        game.HungarHead = hangarTab;
        game.WeaponHead = weaponTab;

        // The inventory is built before the weapon stage because WeaponStage hands it to the
        // stage, and the gift manager takes it later as well.
        var hangar = HangarStage(m);
        var inventory = Inventory(m);
        var weapon = WeaponStage(m, inventory);
        var mission = MissionStage(m);

        Label(m, "BackButton", Localizator.s("back"));
        var nextButton = Label(m, "NextButton", Localizator.s("next")).gameObject;
        Label(m, "SettingsButton", Localizator.s("settings"));
        Label(m, "ShopMoneyButton", "+ " + Localizator.s("shop_money"));
        Label(m, "ShopMedalsButton", "+ " + Localizator.s("shop_premium"));
        Label(m, "ShopFuelButton", "+ " + Localizator.s("shop_fuel"));
        Label(m, "CardsButton", Localizator.s("cards"));
        Label(m, "RateButton", Localizator.s("rate_button"));
        // The fuel timer text starts empty, and FuelTimer writes into it.
        fuel.TimerText = Label(m, "FuelTimerText", "");

        // Stages are listed in the same order as the hangar, weapon and mission tab buttons made
        // above.
        windows.windows = new IWindow[] { startWindow, mainWindow };
        windows.stages = new IWindow[] { hangar, weapon, mission };

        // Popups of the menu and of both scenes
        MenuPopups.Build(c);
        SharedPopups.Build(c);

        // Comics: the story comic and one per mission; each final page waits in ComicEndPages.
        var ends = Node(c, "ComicEndPages");
        // The story comic has 3 pages. Each mission comic has 2, and there is one comic per entry
        // in Constants.missionScenes.
        game.Comics = Comic(c, ends.transform, "StoryComic", 3);
        windows.MissionComics = new Comic[Constants.missionScenes.Length];
        for (int i = 0; i < windows.MissionComics.Length; i++)
            windows.MissionComics[i] = Comic(c, ends.transform, "MissionComic" + (i + 1), 2);
        // ComicEndPages is turned off only after every final page has been put under it, so each
        // final page stays hidden while it sits there.
        ends.SetActive(false);

        // Daily gift
        var giftWindow = Node(c, "GiftWindow");
        var g = giftWindow.transform;
        Label(g, "GiftTitle", Localizator.s("gift_title"));
        Picture(g, "gift_popup_frame_inner_img");
        Label(g, "gift_popup_frame_inner_text", "");
        gifts.giftWindow = giftWindow;
        // The day labels, arrows and sprites share GiftList's count, so index i in each of them
        // refers to gift day i + 1.
        gifts.days = new Text[GiftList.GetCount()];
        gifts.arrows = new Image[GiftList.GetCount()];
        gifts.giftSprites = new Sprite[GiftList.GetCount()];
        for (int i = 0; i < GiftList.GetCount(); i++)
        {
            gifts.days[i] = Label(g, "GiftDay" + (i + 1), "");
            gifts.arrows[i] = Picture(g, "GiftArrow" + (i + 1));
            // Sprite paths are numbered from 1, from gift_1 upward.
            gifts.giftSprites[i] = Resources.Load<Sprite>("UI/Gifts/gift_" + (i + 1));
        }
        gifts.greenStart = Resources.Load<Sprite>("UI/Gifts/arrow_green");
        gifts.greenEnd = Resources.Load<Sprite>("UI/Gifts/arrow_green_end");
        gifts.grayStart = Resources.Load<Sprite>("UI/Gifts/arrow_gray");
        gifts.grayEnd = Resources.Load<Sprite>("UI/Gifts/arrow_gray_end");
        gifts.HungarInventoryPanel = inventory;
        Label(g, "GiftGetButton", Localizator.s("gift_get"));
        Label(g, "GiftCloseButton", "X");
        // The gift window starts hidden; GiftManager holds the reference it needs.
        giftWindow.SetActive(false);

        // Rate window
        var rate = Node(c, "RateWindow");
        Label(rate.transform, "RateTitle", Localizator.s("rate_title"));
        Label(rate.transform, "RateText", Localizator.s("rate_text"));
        Label(rate.transform, "RateNowButton", Localizator.s("rate_now"));
        Label(rate.transform, "RateLaterButton", Localizator.s("rate_later"));
        rate.SetActive(false);
        game.rateWindow = rate;

        // Tutorial
        var highlightObject = Node(c, "TutorialHighlight");
        var highlight = highlightObject.AddComponent<TutorialHighlight>();
        highlight.text = Label(highlightObject.transform, "TutorialText", "");
        highlight.pointer = Label(highlightObject.transform, "TutorialPointer", "");
        // The frame is a bare RectTransform object. Its parent is set with worldPositionStays
        // false, so it keeps its local layout under the highlight.
        highlight.frame = new GameObject("TutorialFrame", typeof(RectTransform)).GetComponent<RectTransform>();
        highlight.frame.SetParent(highlightObject.transform, false);
        // The highlight is built complete and then hidden. The game controller and the tutor share
        // this one instance.
        highlightObject.SetActive(false);
        game.tutorial = highlight;

        var tutorObject = Node(c, "Tutor");
        var tutor = tutorObject.AddComponent<TutorController>();
        tutor.highlight = highlight;
        tutor.playButton = playButton;
        tutor.hangarTab = hangarTab.gameObject;
        tutor.nextButton = nextButton;
        // This finds the buy button WeaponStage made for the first weapon name: "Explosive" plus
        // "BuyButton".
        tutor.buyButton = SFun.getChildGameObject(weapon.gameObject, "ExplosiveBuyButton");
        game.tutor = tutor;
    }

    static StageHangarController HangarStage(Transform parent)
    {
        var stage = Node(parent, "HangarStage");
        var hangar = stage.AddComponent<StageHangarController>();
        // There is one row per hangar name. Every part is named from the row prefix, so the Speed
        // row gets HangarSpeedName, HangarSpeedLevel and so on.
        hangar.rows = new StageHangarController.Row[HangarNames.Length];
        for (int i = 0; i < HangarNames.Length; i++)
        {
            string n = "Hangar" + HangarNames[i];
            var row = Node(stage.transform, n).transform;
            hangar.rows[i] = new StageHangarController.Row
            {
                name = Label(row, n + "Name", ""),
                level = Label(row, n + "Level", ""),
                value = Label(row, n + "Value", ""),
                price = Label(row, n + "Price", ""),
                currency = Picture(row, n + "Currency"),
                buyText = Label(row, n + "BuyButton", ""),
                maxText = Label(row, n + "Max", ""),
            };
            // The buy caption sits on the button itself, so the button is the caption's own
            // object.
            hangar.rows[i].buyButton = hangar.rows[i].buyText.gameObject;
        }
        stage.SetActive(false);
        return hangar;
    }

    static HungarInventoryPanel Inventory(Transform parent)
    {
        var panel = Node(parent, "InventoryPanel");
        var inventory = panel.AddComponent<HungarInventoryPanel>();
        // Each slot is the object of its count label, so slot i and count i are the same object.
        inventory.slots = new GameObject[WeaponNames.Length];
        inventory.counts = new Text[WeaponNames.Length];
        for (int i = 0; i < WeaponNames.Length; i++)
        {
            inventory.counts[i] = Label(panel.transform, "Inventory" + WeaponNames[i], "");
            inventory.slots[i] = inventory.counts[i].gameObject;
        }
        return inventory;
    }

    static StageWeaponController WeaponStage(Transform parent, HungarInventoryPanel inventory)
    {
        var stage = Node(parent, "WeaponStage");
        var weapon = stage.AddComponent<StageWeaponController>();
        weapon.inventory = inventory;
        weapon.rows = new StageWeaponController.Row[WeaponNames.Length];
        for (int i = 0; i < WeaponNames.Length; i++)
        {
            string n = WeaponNames[i];
            var row = Node(stage.transform, "Weapon" + n).transform;
            weapon.rows[i] = new StageWeaponController.Row
            {
                name = Label(row, n + "Name", ""),
                ammo = Label(row, n + "Ammo", ""),
                pack = Label(row, n + "Pack", ""),
                price = Label(row, n + "Price", ""),
                buyText = Label(row, n + "BuyButton", ""),
            };
        }
        stage.SetActive(false);
        return weapon;
    }

    static StageMissionController MissionStage(Transform parent)
    {
        var stage = Node(parent, "MissionStage");
        var mission = stage.AddComponent<StageMissionController>();
        // The row count comes from MissionList. Names are numbered from 1, such as Mission1Row and
        // Mission1Icon.
        mission.rows = new StageMissionController.Row[MissionList.GetCount()];
        for (int i = 0; i < mission.rows.Length; i++)
        {
            string n = "Mission" + (i + 1);
            var row = Node(stage.transform, n + "Row").transform;
            mission.rows[i] = new StageMissionController.Row
            {
                icon = Picture(row, n + "Icon"),
                name = Label(row, n + "Name", ""),
                descr = Label(row, n + "Descr", ""),
                objectives = Label(row, n + "Objectives", ""),
                state = Label(row, n + "State", ""),
                selected = Label(row, n + "Chosen", Localizator.s("mission_selected")).gameObject,
            };
            // The choose button is created but not stored in the row.
            Label(row, n + "ChooseButton", Localizator.s("mission_choose"));
        }
        stage.SetActive(false);
        return mission;
    }

    /// <summary>
    /// Pages sit 20 apart. For "StoryComic", page 2 is StoryComicPage2 and its text key is
    /// storycomic_2. The final page, StoryComicEnd, goes under the ends container instead of the
    /// comic.
    /// </summary>
    static Comic Comic(Transform canvas, Transform ends, string name, int pages)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(canvas, false);
        var comic = go.AddComponent<Comic>();
        comic.SpaceBetween_pagesList = 20f;
        comic.Pages = new RectTransform[pages];
        for (int i = 0; i < pages; i++)
        {
            comic.Pages[i] = Page(go.transform, name + "Page" + (i + 1));
            Label(comic.Pages[i], name + "Page" + (i + 1) + "Text", Localizator.s(name.ToLower() + "_" + (i + 1)));
        }
        comic.FinalPage = Page(ends, name + "End");
        // The finished comic starts inactive.
        go.SetActive(false);
        return comic;
    }

    /// <summary>
    /// Every page is 800 by 480. Its sprite is loaded from UI/Comics under the page's own name, so
    /// the object name and the asset name must match.
    /// </summary>
    static RectTransform Page(Transform parent, string name)
    {
        var page = new GameObject(name, typeof(RectTransform)).GetComponent<RectTransform>();
        page.SetParent(parent, false);
        page.sizeDelta = new Vector2(800f, 480f);
        page.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("UI/Comics/" + name);
        return page;
    }
}
