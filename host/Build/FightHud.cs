/*
 * Builds the fight screen in one pass. Build makes a root node under the canvas, adds
 * FightUIController and fills its fields with newly made child nodes, then adds the windows that
 * sit directly on the canvas. Node, Label and Picture differ only in the component they add and in
 * whether they nest by default. Every tap is wired through Tap to a PointerDown EventTrigger.
 * Panels that start hidden are deactivated only after their children exist.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The fight HUD with every field FightUIController uses, the top balances bar, the message popup,
/// the refill window and the shared popups. HUD nodes are placed in screen pixels; plain buttons
/// answer `down NAME`.
/// </summary>
public static class FightHud
{
    /// <summary>
    /// Taken once from the enum's names. It sizes both sprite arrays and bounds the inventory slot
    /// loop.
    /// </summary>
    static readonly int WeaponCount = Enum.GetNames(typeof(Constants.Weapons)).Length;

    public static FightUIController Build(Transform canvas)
    {
        // The root is nested, so its position is an offset from the canvas centre. Its own
        // children are mostly not nested, so they are placed from the root's lower left, where
        // (640, 360) is the middle of its 1280 by 720 area.
        var hud = Node(canvas, "FightHud", new Vector2(640, 360), new Vector2(1280, 720), true);
        var ui = hud.AddComponent<FightUIController>();
        var t = hud.transform;

        // Pad returns the pad image with a nested knob a third of its size, which is 80 pixels for
        // this 240 pixel pad.
        ui.joystick = Pad(t, "Joystick", new Vector2(160, 160), 240).AddComponent<VirtualJoystick>();
        var accel = Node(t, "Accelerometer", Vector2.zero, Vector2.zero);
        ui.accel = accel.AddComponent<AccelerometerControl>();
        // The chained assignment sets both sensitivities to 2. AccelCalibrate is given the same
        // AccelerometerControl instance that ui.accel holds.
        ui.accel.HorizontalSensivity = ui.accel.VerticalSensivity = 2f;
        ui.AccelCalibrate = accel.AddComponent<AccelCalibrate>();
        ui.AccelCalibrate.Accel = ui.accel;

        // Shootings covers the whole HUD, so its buttons use the same lower-left pixel
        // coordinates. The special button's icon, count and badges are nested and offset from that
        // button's centre.
        ui.shootings = Node(t, "Shootings", new Vector2(640, 360), new Vector2(1280, 720));
        var s = ui.shootings.transform;
        ui.fireButton = Picture(s, "FireButton", new Vector2(1160, 140), new Vector2(140, 140)).gameObject;
        ui.otherWeaponButton = Picture(s, "SpecialButton", new Vector2(1000, 140), new Vector2(120, 120)).gameObject;
        var sp = ui.otherWeaponButton.transform;
        ui.switchWeaponIcon = Picture(sp, "WeaponIcon", Vector2.zero, new Vector2(80, 80), true);
        ui.ammoCountText = Label(sp, "AmmoCount", "", new Vector2(0, -50));
        ui.shotAddIcon = Picture(sp, "ShotAddIcon", new Vector2(40, 40), new Vector2(30, 30), true);
        ui.refillIcon = Label(sp, "RefillAmmoIcon", "+", new Vector2(-40, 40)).gameObject;
        ui.SpecialShootShadow = Picture(sp, "SpecialShadow", Vector2.zero, new Vector2(120, 120), true);
        ui.switchWeapon = Picture(s, "SwitchPanel", new Vector2(1000, 300), new Vector2(240, 80)).gameObject;
        ui.switchWeapon.AddComponent<SwitchWeaponController>().FightUi = ui;

        ui.healthAll = Node(t, "HealthBar", new Vector2(640, 690), new Vector2(300, 20));
        // Filled switches the image to Image.Type.Filled, so its fillAmount, not its size, decides
        // how much of the bar shows.
        ui.health = Filled(Picture(ui.healthAll.transform, "HealthFill", Vector2.zero, new Vector2(300, 20), true));
        ui.cross = Picture(t, "Cross", new Vector2(640, 360), new Vector2(60, 60)).rectTransform;
        ui.lockerCursor = Filled(Picture(t, "LockerCursor", new Vector2(640, 360), new Vector2(90, 90)));
        ui.toggleCam = Picture(t, "CamButton", new Vector2(1200, 660), new Vector2(80, 80)).gameObject;
        // Tap binds the controller's own methods, so these buttons call into the controller made
        // above.
        Tap(ui.toggleCam, ui.ChangeCam);
        Tap(Picture(t, "PauseButton", new Vector2(60, 660), new Vector2(80, 80)).gameObject, ui.ShowPause);

        var cab = Node(t, "Cabine", new Vector2(640, 110), new Vector2(400, 200));
        ui.cabine = cab.AddComponent<TrainCabine>();
        ui.cabine.SpeedmeterPointer = Node(cab.transform, "SpeedmeterPointer", new Vector2(-100, 0), new Vector2(10, 80), true);
        ui.cabine.TahometrPointer = Node(cab.transform, "TahometrPointer", new Vector2(100, 0), new Vector2(10, 80), true);
        // Deactivated only after both pointers exist, so the cabine starts hidden with its fields
        // already assigned.
        cab.SetActive(false);

        // Passing false places the speed text, like the message below, in HUD pixels instead of
        // the label default of an offset from the centre.
        ui.distanceText = Label(t, "SpeedAltitude", "", new Vector2(1120, 580), false);
        ui.missionInfo = Node(t, "MissionInfo", new Vector2(220, 560), new Vector2(400, 200));
        ui.missionText = Label(ui.missionInfo.transform, "MissionText", "", Vector2.zero);
        Tap(Label(ui.missionInfo.transform, "MissionInfoButton", "?", new Vector2(-180, 80)).gameObject, ui.ShowMissionInfo);
        ui.msg = Label(t, "Message", "", new Vector2(640, 470), false);

        var tutorial = Node(t, "TutorialHighlight", new Vector2(640, 360), new Vector2(1280, 720));
        ui.tutorial = tutorial.AddComponent<TutorialHighlight>();
        ui.tutorial.text = Label(tutorial.transform, "TutorialText", "", new Vector2(0, -200));
        ui.tutorial.pointer = Label(tutorial.transform, "TutorialPointer", "", new Vector2(0, -250));
        ui.tutorial.frame = (RectTransform) Node(tutorial.transform, "TutorialFrame", Vector2.zero, new Vector2(100, 100), true).transform;

        ui.weaponButtons = new Sprite[WeaponCount];
        ui.weaponCursors = new Sprite[WeaponCount];
        for (int i = 0; i < WeaponCount; i++)
        {
            // The cast turns the index into the enum's name, so index i loads the sprites named
            // after that weapon from UI/Weapons and UI/Cursors. Resources.Load gives null where no
            // such sprite exists.
            ui.weaponButtons[i] = Resources.Load<Sprite>("UI/Weapons/" + (Constants.Weapons) i);
            ui.weaponCursors[i] = Resources.Load<Sprite>("UI/Cursors/" + (Constants.Weapons) i);
        }
        // Each template is an inactive EnemyLabel node with a pointer image and a filled health
        // bar 30 pixels above it. The three differ only in name.
        ui.enemyLabelTpl = LabelTemplate(t, "EnemyLabel");
        ui.friendLabelTpl = LabelTemplate(t, "FriendLabel");
        ui.autotargetLabelTpl = LabelTemplate(t, "AutoTargetLabel");

        var radar = Picture(t, "Radar", new Vector2(1170, 450), new Vector2(180, 180));
        ui.radar = radar.gameObject.AddComponent<RadarController>();
        ui.radar.Area = radar.rectTransform;
        ui.radar.EnemyPoint = RadarPoint(radar.transform, "RadarEnemyPoint", Color.red);
        ui.radar.FriendPoint = RadarPoint(radar.transform, "RadarFriendPoint", Color.green);

        var inv = Node(t, "InventoryPanel", new Vector2(640, 250), new Vector2(720, 90));
        // Alpha 0 leaves the panel active but invisible.
        inv.AddComponent<CanvasGroup>().alpha = 0f;
        var panel = ui.FightInventoryPanel = inv.AddComponent<FightInventoryPanel>();
        panel.FightUi = ui;
        panel.NormalColor = Color.white;
        panel.WarningColor = Color.red;
        panel.SelectedColor = Color.green;
        panel.FieldsParent = Node(inv.transform, "InventoryFields", Vector2.zero, new Vector2(720, 90), true).transform;
        // The loop starts at 1, so weapon 0 gets no slot. Slots are 90 pixels apart, measured from
        // the strip's centre: i = 1 gives x = -315 and i = 4 gives x = -45.
        for (int i = 1; i < WeaponCount; i++)
        {
            var slot = Picture(panel.FieldsParent, "InventorySlot" + (Constants.Weapons) i, new Vector2(90 * i - 405, 0), new Vector2(80, 80), true);
            Picture(slot.transform, "InventoryIcon" + (Constants.Weapons) i, Vector2.zero, new Vector2(60, 60), true);
        }
        ui.BodyMove = MovePad(t, "BodyPad", new Vector2(420, 120));
        ui.RotateMove = MovePad(t, "AimPad", new Vector2(860, 120));

        ui.KillTextParent = Node(t, "KillTexts", new Vector2(640, 360), new Vector2(1280, 720)).transform;
        // Three kill slots, each holding a text with an Animation, a KillTextObject and the
        // KillTextClip below, plus an icon 70 pixels to its left.
        for (int i = 1; i <= 3; i++)
        {
            var slot = Node(ui.KillTextParent, "KillSlot" + i, new Vector2(640, 360), new Vector2(200, 60));
            var text = Label(slot.transform, "KillText" + i, "", Vector2.zero).gameObject;
            text.AddComponent<Animation>();
            text.AddComponent<KillTextObject>();
            text.AddComponent<KillTextClip>();
            Picture(text.transform, "KillIcon" + i, new Vector2(-70, 0), new Vector2(40, 40), true);
        }

        ui.missionCompletePopup = Node(t, "MissionCompletePopup", new Vector2(640, 360), new Vector2(600, 400));
        var mc = ui.missionCompletePopup.transform;
        Label(mc, "VictoryTitle", Localizator.s("mission_complete"), new Vector2(0, 150));
        Label(mc, "BonusMoney", "", new Vector2(0, 40));
        Label(mc, "BonusPremium", "", new Vector2(0, -20));
        Tap(Label(mc, "VictoryHangarButton", Localizator.s("return_hangar"), new Vector2(0, -140)).gameObject, ui.GoHangar);
        ui.missionCompletePopup.SetActive(false);

        // These windows go straight on the canvas rather than under the HUD. Being added later,
        // they are later siblings and render above it.
        ui.RefillWindow = BuildRefillWindow(canvas);
        BuildTopPanel(canvas);
        BuildPopup(canvas);
        SharedPopups.Build(canvas);
        return ui;
    }

    /// <summary>
    /// Stands in for the kill text's animation clip, whose end event hides the text.
    /// </summary>
    public class KillTextClip : MonoBehaviour
    {
        /// <summary>
        /// Each enable restarts a 1.5 second timer that ends in End. Disabling cancels any pending
        /// call, so a text hidden early is not hidden again later.
        /// </summary>
        void OnEnable() { Invoke("End", 1.5f); }
        void OnDisable() { CancelInvoke(); }
        /// <summary>
        /// Needs a KillTextObject on the same object; Build adds it before this component.
        /// </summary>
        void End() { GetComponent<KillTextObject>().Hide(); }
    }

    /// <summary>
    /// The prefab "UI/TargetLabel".
    /// </summary>
    public static GameObject BuildTargetLabel()
    {
        var go = new GameObject("TargetLabel", typeof(RectTransform));
        // The fill image is nested at the label's centre, sized 4 by 0.5, and handed to
        // TargetLabel already switched to Filled.
        go.AddComponent<TargetLabel>().Fill = Filled(Picture(go.transform, "TargetLabelFill", Vector2.zero, new Vector2(4, 0.5f), true));
        return go;
    }

    static RefillWindow BuildRefillWindow(Transform canvas)
    {
        // Nested, so (640, 360) is an offset from the canvas centre. The window is deactivated at
        // the end so it starts closed.
        var go = Node(canvas, "RefillWindow", new Vector2(640, 360), new Vector2(600, 400), true);
        var refill = go.AddComponent<RefillWindow>();
        var t = go.transform;
        refill.Title = Label(t, "RefillTitle", "", new Vector2(0, 120));
        refill.Value = Label(t, "RefillValue", "", new Vector2(20, 20));
        refill.Icon = Picture(t, "RefillPriceIcon", new Vector2(-40, 20), new Vector2(50, 50), true);
        // Both currency sprites are loaded and stored on the window; choosing which one Icon shows
        // is left to RefillWindow.
        refill.Money = Resources.Load<Sprite>("UI/Shop/money_01");
        refill.Premium = Resources.Load<Sprite>("UI/Shop/medal_01");
        Tap(Label(t, "RefillAcceptButton", Localizator.s("refill_accept"), new Vector2(0, -120)).gameObject, refill.Accept);
        Tap(Label(t, "RefillCloseButton", "X", new Vector2(270, 170)).gameObject, refill.Hide);
        go.SetActive(false);
        return refill;
    }

    static void BuildTopPanel(Transform canvas)
    {
        // The bar is nested 330 above the root's centre. With its 60 pixel height, its top edge
        // meets the top of the 720 pixel root.
        var top = Node(canvas, "TopBar", new Vector2(640, 360), new Vector2(1280, 720), true).AddComponent<TopPanel>();
        top.Panel = Node(top.transform, "TopPanel", new Vector2(0, 330), new Vector2(1280, 60), true);
        top.MoneyText = Label(top.Panel.transform, "TopMoney", "", new Vector2(-160, 0));
        top.PremiumText = Label(top.Panel.transform, "TopMedals", "", new Vector2(200, 0));
    }

    static void BuildPopup(Transform canvas)
    {
        var popup = Node(canvas, "DialogRoot", new Vector2(640, 360), new Vector2(1280, 720), true).AddComponent<Popup>();
        popup.Window = Picture(popup.transform, "PopupWindow", Vector2.zero, new Vector2(1280, 720), true).gameObject;
        // The window is a full-size picture, so a press on it calls BackgroundClick. The buttons
        // below are its children and carry their own triggers.
        Tap(popup.Window, popup.BackgroundClick);
        var w = popup.Window.transform;
        popup.Title = Label(w, "PopupTitle", "", new Vector2(0, 160));
        popup.Text = Label(w, "PopupText", "", new Vector2(0, 50));
        popup.FirstButton = Picture(w, "PopupFirstButton", new Vector2(0, -80), new Vector2(400, 70), true).gameObject;
        popup.FirstButtonText = Label(popup.FirstButton.transform, "PopupFirstText", "", Vector2.zero);
        popup.AdsIcon = Label(popup.FirstButton.transform, "PopupAdsIcon", "[video]", new Vector2(-170, 0)).gameObject;
        // Each lambda passes a fixed index to Press: 0 for the first button and 1 for the second.
        Tap(popup.FirstButton, () => popup.Press(0));
        popup.SecondButton = Picture(w, "PopupSecondButton", new Vector2(0, -170), new Vector2(400, 70), true).gameObject;
        popup.SecondButtonText = Label(popup.SecondButton.transform, "PopupSecondText", "", Vector2.zero);
        Tap(popup.SecondButton, () => popup.Press(1));
        popup.CloseButton = Label(w, "PopupCloseButton", "X", new Vector2(300, 190)).gameObject;
        Tap(popup.CloseButton, popup.Close);
    }

    static GameObject LabelTemplate(Transform parent, string name)
    {
        // Node's default is not nested, so a template sits at its parent's lower left until it is
        // moved.
        var go = Node(parent, name, Vector2.zero, new Vector2(60, 60));
        var label = go.AddComponent<EnemyLabel>();
        label.pointer = Picture(go.transform, name + "Pointer", Vector2.zero, new Vector2(40, 40), true);
        label.health = Filled(Picture(go.transform, name + "Health", new Vector2(0, 30), new Vector2(50, 8), true));
        go.SetActive(false);
        return go;
    }

    static Image RadarPoint(Transform radar, string name, Color color)
    {
        // Points start hidden at the radar's centre; only their colour tells enemy from friend.
        var point = Picture(radar, name, Vector2.zero, new Vector2(8, 8), true);
        point.color = color;
        point.gameObject.SetActive(false);
        return point;
    }

    static GameObject Pad(Transform parent, string name, Vector2 pos, float size)
    {
        var pad = Picture(parent, name, pos, new Vector2(size, size)).gameObject;
        Picture(pad.transform, name + "Knob", Vector2.zero, new Vector2(size / 3, size / 3), true);
        return pad;
    }

    static PersMove MovePad(Transform parent, string name, Vector2 pos)
    {
        var move = Pad(parent, name, pos, 200).AddComponent<PersMove>();
        // The knob made by Pad is the pad's only child at this point, so child 0 is always the
        // knob.
        move.PointObject = (RectTransform) move.transform.GetChild(0);
        return move;
    }

    internal static void Tap(GameObject button, Action action)
    {
        // PointerDown fires on press, not on release. Each call adds a new EventTrigger component,
        // so binding the same object twice gives it two triggers.
        var entry = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        // The event data is dropped, since the action takes no arguments.
        entry.callback.AddListener(data => action());
        button.AddComponent<EventTrigger>().triggers.Add(entry);
    }

    static Image Filled(Image image)
    {
        // Returns the same image so the call can wrap Picture inline.
        image.type = Image.Type.Filled;
        return image;
    }

    /// <summary>
    /// Not nested: anchored at the parent's lower left, so a HUD node's position is in screen
    /// pixels. Nested: an offset from the parent's centre.
    /// </summary>
    internal static GameObject Node(Transform parent, string name, Vector2 pos, Vector2 size, bool nested = false)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rt = (RectTransform) go.transform;
        rt.SetParent(parent, false);
        // The pivot stays at the centre in both cases, so pos is where the node's middle lands.
        // For example, Cross at (640, 360) in the 1280 by 720 HUD spans 610 to 670 across.
        if (!nested)
            rt.anchorMin = rt.anchorMax = Vector2.zero;
        rt.sizeDelta = size;
        rt.anchoredPosition = pos;
        return go;
    }

    internal static Text Label(Transform parent, string name, string text, Vector2 pos, bool nested = true)
    {
        // Every label is 300 by 40 pixels whatever its text. Labels default to nested, while
        // pictures do not.
        var label = Node(parent, name, pos, new Vector2(300, 40), nested).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(Transform parent, string name, Vector2 pos, Vector2 size, bool nested = false)
    {
        return Node(parent, name, pos, size, nested).AddComponent<Image>();
    }
}
