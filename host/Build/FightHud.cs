using System;
using CnControls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The fight HUD as the mission scenes hold it: FightUIController with every field it uses and the
/// parts it hands on (pads, accelerometer, buttons, switch panel, inventory, gauges, radar, labels,
/// kill texts, victory popup), the top balances bar, the message popup and the refill window.
/// Names are what users type; plain buttons answer `down NAME`.
/// </summary>
public static class FightHud
{
    static readonly int WeaponCount = Enum.GetNames(typeof(Constants.Weapons)).Length;

    public static FightUIController Build(Transform canvas)
    {
        var hud = Node(canvas, "FightHud", new Vector2(640, 360), new Vector2(1280, 720), true);
        var ui = hud.AddComponent<FightUIController>();
        var t = hud.transform;

        var joy = Pad(t, "Joystick", new Vector2(160, 160), 240, "JoystickKnob");
        ui.joystick = joy.AddComponent<VirtualJoystick>();

        var accelGo = Node(t, "Accelerometer", new Vector2(0, 0), Vector2.zero);
        ui.accel = accelGo.AddComponent<AccelerometerControl>();
        ui.accel.HorizontalSensivity = 2f;
        ui.accel.VerticalSensivity = 2f;
        ui.AccelCalibrate = accelGo.AddComponent<AccelCalibrate>();
        ui.AccelCalibrate.Accel = ui.accel;

        ui.shootings = Node(t, "Shootings", new Vector2(640, 360), new Vector2(1280, 720));
        var s = ui.shootings.transform;
        ui.fireButton = Picture(s, "FireButton", new Vector2(1160, 140), new Vector2(140, 140)).gameObject;
        ui.otherWeaponButton = Picture(s, "SpecialButton", new Vector2(1000, 140), new Vector2(120, 120)).gameObject;
        var sp = ui.otherWeaponButton.transform;
        ui.switchWeaponIcon = Picture(sp, "WeaponIcon", Vector2.zero, new Vector2(80, 80), true);
        ui.ammoCountText = Label(sp, "AmmoCount", "", new Vector2(0, -50), true);
        ui.shotAddIcon = Picture(sp, "ShotAddIcon", new Vector2(40, 40), new Vector2(30, 30), true);
        ui.refillIcon = Picture(sp, "RefillAmmoIcon", new Vector2(-40, 40), new Vector2(30, 30), true).gameObject;
        ui.refillIcon.SetActive(false);
        ui.SpecialShootShadow = Picture(sp, "SpecialShadow", Vector2.zero, new Vector2(120, 120), true);
        ui.switchWeapon = Picture(s, "SwitchPanel", new Vector2(1000, 300), new Vector2(240, 80)).gameObject;
        ui.switchWeapon.AddComponent<SwitchWeaponController>().FightUi = ui;
        ui.switchWeapon.SetActive(false);

        ui.healthAll = Node(t, "HealthBar", new Vector2(640, 690), new Vector2(300, 20));
        ui.health = Filled(Picture(ui.healthAll.transform, "HealthFill", Vector2.zero, new Vector2(300, 20), true));

        ui.cross = Picture(t, "Cross", new Vector2(640, 360), new Vector2(60, 60)).rectTransform;
        ui.lockerCursor = Filled(Picture(t, "LockerCursor", new Vector2(640, 360), new Vector2(90, 90)));
        ui.lockerCursor.gameObject.SetActive(false);

        ui.toggleCam = Picture(t, "CamButton", new Vector2(1200, 660), new Vector2(80, 80)).gameObject;
        Tap(ui.toggleCam, ui.ChangeCam);
        Tap(Picture(t, "PauseButton", new Vector2(60, 660), new Vector2(80, 80)).gameObject, ui.ShowPause);

        var cab = Node(t, "Cabine", new Vector2(640, 110), new Vector2(400, 200));
        ui.cabine = cab.AddComponent<TrainCabine>();
        ui.cabine.SpeedmeterPointer = Picture(cab.transform, "SpeedmeterPointer", new Vector2(-100, 0), new Vector2(10, 80), true).gameObject;
        ui.cabine.TahometrPointer = Picture(cab.transform, "TahometrPointer", new Vector2(100, 0), new Vector2(10, 80), true).gameObject;
        cab.SetActive(false);

        ui.distanceText = Label(t, "SpeedAltitude", "", new Vector2(1120, 580));
        ui.missionInfo = Node(t, "MissionInfo", new Vector2(220, 560), new Vector2(400, 200));
        ui.missionText = Label(ui.missionInfo.transform, "MissionText", "", Vector2.zero, true);
        Tap(Picture(ui.missionInfo.transform, "MissionInfoButton", new Vector2(-180, 80), new Vector2(40, 40), true).gameObject, ui.ShowMissionInfo);
        ui.msg = Label(t, "Message", "", new Vector2(640, 470));

        var tutorial = Node(t, "TutorialHighlight", new Vector2(640, 360), new Vector2(1280, 720));
        ui.tutorial = tutorial.AddComponent<TutorialHighlight>();
        ui.tutorial.text = Label(tutorial.transform, "TutorialText", "", new Vector2(0, -200), true);
        ui.tutorial.pointer = Label(tutorial.transform, "TutorialPointer", "", new Vector2(0, -250), true);
        ui.tutorial.frame = Node(tutorial.transform, "TutorialFrame", Vector2.zero, new Vector2(100, 100), true).GetComponent<RectTransform>();
        tutorial.SetActive(false);

        ui.weaponButtons = new Sprite[WeaponCount];
        ui.weaponCursors = new Sprite[WeaponCount];
        for (int i = 0; i < WeaponCount; i++)
        {
            var w = ((Constants.Weapons) i).ToString();
            ui.weaponButtons[i] = Resources.Load<Sprite>("UI/Weapons/" + w);
            ui.weaponCursors[i] = Resources.Load<Sprite>("UI/Cursors/" + w);
        }

        ui.enemyLabelTpl = LabelTemplate(t, "EnemyLabel");
        ui.friendLabelTpl = LabelTemplate(t, "FriendLabel");
        ui.autotargetLabelTpl = LabelTemplate(t, "AutoTargetLabel");

        var radar = Picture(t, "Radar", new Vector2(1170, 450), new Vector2(180, 180));
        ui.radar = radar.gameObject.AddComponent<RadarController>();
        ui.radar.Area = radar.rectTransform;
        ui.radar.EnemyPoint = RadarPoint(radar.transform, "RadarEnemyPoint", Color.red);
        ui.radar.FriendPoint = RadarPoint(radar.transform, "RadarFriendPoint", Color.green);
        ui.radar.CardPoint = RadarPoint(radar.transform, "RadarCardPoint", Color.yellow);
        ui.radar.AutotargetPoint = RadarPoint(radar.transform, "RadarAutotargetPoint", Color.red);

        var inv = Node(t, "InventoryPanel", new Vector2(640, 250), new Vector2(720, 90));
        inv.AddComponent<CanvasGroup>().alpha = 0f;
        ui.FightInventoryPanel = inv.AddComponent<FightInventoryPanel>();
        ui.FightInventoryPanel.FightUi = ui;
        ui.FightInventoryPanel.NormalColor = Color.white;
        ui.FightInventoryPanel.WarningColor = new Color(1f, 0.3f, 0.3f, 1f);
        ui.FightInventoryPanel.SelectedColor = new Color(0.3f, 1f, 0.3f, 1f);
        var fields = Node(inv.transform, "InventoryFields", Vector2.zero, new Vector2(720, 90), true);
        ui.FightInventoryPanel.FieldsParent = fields.transform;
        for (int i = 1; i < WeaponCount; i++)
        {
            var w = ((Constants.Weapons) i).ToString();
            var slot = Picture(fields.transform, "InventorySlot" + w, new Vector2(-360 + 90 * i - 45, 0), new Vector2(80, 80), true);
            Picture(slot.transform, "InventoryIcon" + w, Vector2.zero, new Vector2(60, 60), true);
        }

        ui.BodyMove = MovePad(t, "BodyPad", new Vector2(420, 120));
        ui.RotateMove = MovePad(t, "AimPad", new Vector2(860, 120));

        var kills = Node(t, "KillTexts", new Vector2(640, 360), new Vector2(1280, 720));
        ui.KillTextParent = kills.transform;
        for (int i = 1; i <= 3; i++)
        {
            var slot = Node(kills.transform, "KillSlot" + i, new Vector2(640, 360), new Vector2(200, 60));
            var text = Label(slot.transform, "KillText" + i, "", Vector2.zero, true);
            text.gameObject.AddComponent<Animation>();
            text.gameObject.AddComponent<KillTextObject>();
            text.gameObject.AddComponent<KillTextClip>();
            Picture(text.transform, "KillIcon" + i, new Vector2(-70, 0), new Vector2(40, 40), true);
        }

        ui.missionCompletePopup = Node(t, "MissionCompletePopup", new Vector2(640, 360), new Vector2(600, 400));
        var mc = ui.missionCompletePopup.transform;
        Label(mc, "VictoryTitle", Localizator.s("mission_complete"), new Vector2(0, 150), true);
        Label(mc, "BonusMoney", "", new Vector2(0, 40), true);
        Label(mc, "BonusPremium", "", new Vector2(0, -20), true);
        var toHangar = Picture(mc, "VictoryHangarButton", new Vector2(0, -140), new Vector2(300, 70), true).gameObject;
        Label(toHangar.transform, "VictoryHangarText", Localizator.s("return_hangar"), Vector2.zero, true);
        Tap(toHangar, ui.GoHangar);
        ui.missionCompletePopup.SetActive(false);

        ui.RefillWindow = BuildRefillWindow(canvas);
        BuildTopPanel(canvas);
        BuildPopup(canvas);
        SharedPopups.Build(canvas);
        return ui;
    }

    /// <summary>
    /// The kill text's animation clip: it ends after its length and its end event hides the text.
    /// </summary>
    public class KillTextClip : MonoBehaviour
    {
        public float length = 1.5f;

        void OnEnable()
        {
            Invoke("End", length);
        }

        void OnDisable()
        {
            CancelInvoke();
        }

        void End()
        {
            GetComponent<KillTextObject>().Hide();
        }
    }

    /// <summary>
    /// The prefab "UI/TargetLabel": the label a target carries, with the fill of its health.
    /// </summary>
    public static GameObject BuildTargetLabel()
    {
        var go = new GameObject("TargetLabel", typeof(RectTransform));
        var label = go.AddComponent<TargetLabel>();
        label.Fill = Filled(Picture(go.transform, "TargetLabelFill", Vector2.zero, new Vector2(4, 0.5f), true));
        return go;
    }

    static RefillWindow BuildRefillWindow(Transform canvas)
    {
        var go = Node(canvas, "RefillWindow", new Vector2(640, 360), new Vector2(600, 400), true);
        var refill = go.AddComponent<RefillWindow>();
        var t = go.transform;
        refill.Title = Label(t, "RefillTitle", "", new Vector2(0, 120), true);
        refill.Value = Label(t, "RefillValue", "", new Vector2(20, 20), true);
        refill.Icon = Picture(t, "RefillPriceIcon", new Vector2(-40, 20), new Vector2(50, 50), true);
        refill.Money = Resources.Load<Sprite>("UI/Shop/money_01");
        refill.Premium = Resources.Load<Sprite>("UI/Shop/medal_01");
        var accept = Picture(t, "RefillAcceptButton", new Vector2(0, -120), new Vector2(260, 70), true).gameObject;
        Label(accept.transform, "RefillAcceptText", Localizator.s("refill_accept"), Vector2.zero, true);
        Tap(accept, refill.Accept);
        var close = Picture(t, "RefillCloseButton", new Vector2(270, 170), new Vector2(50, 50), true).gameObject;
        Label(close.transform, "RefillCloseText", "X", Vector2.zero, true);
        Tap(close, refill.Hide);
        go.SetActive(false);
        return refill;
    }

    static void BuildTopPanel(Transform canvas)
    {
        var root = Node(canvas, "TopBar", new Vector2(640, 360), new Vector2(1280, 720), true);
        var top = root.AddComponent<TopPanel>();
        top.Panel = Node(root.transform, "TopPanel", new Vector2(0, 330), new Vector2(1280, 60), true);
        var p = top.Panel.transform;
        Picture(p, "TopMoneyIcon", new Vector2(-260, 0), new Vector2(40, 40), true).sprite = Resources.Load<Sprite>("UI/Shop/money_01");
        top.MoneyText = Label(p, "TopMoney", "", new Vector2(-160, 0), true);
        Picture(p, "TopMedalsIcon", new Vector2(100, 0), new Vector2(40, 40), true).sprite = Resources.Load<Sprite>("UI/Shop/medal_01");
        top.PremiumText = Label(p, "TopMedals", "", new Vector2(200, 0), true);
    }

    static void BuildPopup(Transform canvas)
    {
        var root = Node(canvas, "DialogRoot", new Vector2(640, 360), new Vector2(1280, 720), true);
        var popup = root.AddComponent<Popup>();
        popup.Window = Picture(root.transform, "PopupWindow", Vector2.zero, new Vector2(1280, 720), true).gameObject;
        Tap(popup.Window, popup.BackgroundClick);
        var w = Picture(popup.Window.transform, "PopupPanel", Vector2.zero, new Vector2(640, 420), true).transform;
        popup.Title = Label(w, "PopupTitle", "", new Vector2(0, 160), true);
        popup.Text = Label(w, "PopupText", "", new Vector2(0, 50), true);
        popup.FirstButton = Picture(w, "PopupFirstButton", new Vector2(0, -80), new Vector2(400, 70), true).gameObject;
        popup.FirstButtonText = Label(popup.FirstButton.transform, "PopupFirstText", "", Vector2.zero, true);
        popup.AdsIcon = Label(popup.FirstButton.transform, "PopupAdsIcon", "[video]", new Vector2(-170, 0), true).gameObject;
        Tap(popup.FirstButton, () => popup.Press(0));
        popup.SecondButton = Picture(w, "PopupSecondButton", new Vector2(0, -170), new Vector2(400, 70), true).gameObject;
        popup.SecondButtonText = Label(popup.SecondButton.transform, "PopupSecondText", "", Vector2.zero, true);
        Tap(popup.SecondButton, () => popup.Press(1));
        popup.CloseButton = Picture(w, "PopupCloseButton", new Vector2(300, 190), new Vector2(50, 50), true).gameObject;
        Label(popup.CloseButton.transform, "PopupCloseText", "X", Vector2.zero, true);
        Tap(popup.CloseButton, popup.Close);
    }

    static GameObject LabelTemplate(Transform parent, string name)
    {
        var go = Node(parent, name, Vector2.zero, new Vector2(60, 60));
        var label = go.AddComponent<EnemyLabel>();
        label.pointer = Picture(go.transform, name + "Pointer", Vector2.zero, new Vector2(40, 40), true);
        label.health = Filled(Picture(go.transform, name + "Health", new Vector2(0, 30), new Vector2(50, 8), true));
        go.SetActive(false);
        return go;
    }

    static Image RadarPoint(Transform radar, string name, Color color)
    {
        var point = Picture(radar, name, Vector2.zero, new Vector2(8, 8), true);
        point.color = color;
        point.gameObject.SetActive(false);
        return point;
    }

    static GameObject Pad(Transform parent, string name, Vector2 pos, float size, string knob)
    {
        var pad = Picture(parent, name, pos, new Vector2(size, size)).gameObject;
        Picture(pad.transform, knob, Vector2.zero, new Vector2(size / 3, size / 3), true);
        return pad;
    }

    static PersMove MovePad(Transform parent, string name, Vector2 pos)
    {
        var pad = Pad(parent, name, pos, 200, name + "Knob");
        var move = pad.AddComponent<PersMove>();
        move.PointObject = (RectTransform) pad.transform.GetChild(0);
        return move;
    }

    /// <summary>
    /// A plain button: pressing it (pointer down) runs the action.
    /// </summary>
    static void Tap(GameObject button, Action action)
    {
        var trigger = button.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener(data => action());
        trigger.triggers.Add(entry);
    }

    static Image Filled(Image image)
    {
        image.type = Image.Type.Filled;
        image.fillMethod = Image.FillMethod.Horizontal;
        return image;
    }

    /// <summary>
    /// A UI node: HUD-level nodes are anchored at the screen's lower left, so their position is
    /// in screen pixels; nested nodes sit at an offset from their parent's centre.
    /// </summary>
    static GameObject Node(Transform parent, string name, Vector2 pos, Vector2 size, bool nested = false)
    {
        var go = new GameObject(name, typeof(RectTransform));
        var rt = (RectTransform) go.transform;
        rt.SetParent(parent, false);
        if (!nested)
        {
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
        }
        rt.sizeDelta = size;
        rt.anchoredPosition = pos;
        return go;
    }

    static Text Label(Transform parent, string name, string text, Vector2 pos, bool nested = false)
    {
        var label = Node(parent, name, pos, new Vector2(300, 40), nested).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(Transform parent, string name, Vector2 pos, Vector2 size, bool nested = false)
    {
        return Node(parent, name, pos, size, nested).AddComponent<Image>();
    }
}
